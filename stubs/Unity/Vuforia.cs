// Stand-in for the Vuforia AR engine: trackables and their status events, model targets, the object
// tracker with its data sets (read from StreamingAssets/Vuforia/<name>.xml) and the camera's focus
// mode. The host is the camera: it finds and loses targets (the player's `scan` and `lose`).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// Imitates Vuforia's trackers with in-memory lists. A data set's trackables are the XML
    /// elements that carry a name attribute, and activating a set gives each trackable that lacks
    /// one a new GameObject with a TrackableBehaviour. Status changes reach the registered handlers
    /// through Host.Run.
    /// </summary>
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NO_POSE, LIMITED, DETECTED, TRACKED, EXTENDED_TRACKED }
        public enum StatusInfo { NORMAL, UNKNOWN }
        public string TrackableName;
        public Status CurrentStatus { get; private set; }
        public StatusInfo CurrentStatusInfo { get; private set; }
        List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { handlers.Add(handler); }
        public bool UnregisterTrackableEventHandler(ITrackableEventHandler handler) { return handlers.Remove(handler); }

        /// <summary>Host side: the camera found (TRACKED) or lost (NO_POSE) this target.</summary>
        public void SetStatus(Status status)
        {
            Status previous = CurrentStatus;
            CurrentStatus = status;
            foreach (ITrackableEventHandler h in handlers.ToList()) Host.Run(() => h.OnTrackableStateChanged(previous, status));
        }
    }

    public class ModelTargetBehaviour : TrackableBehaviour
    {
        public enum GuideViewDisplayMode { NoGuideView, GuideView2D, GuideView3D }
        public Texture2D m2DGuideViewImage;
        public GuideViewDisplayMode GuideViewMode = GuideViewDisplayMode.GuideView2D;
    }

    public class TurnOffBehaviour : MonoBehaviour { }

    public class Trackable
    {
        public string Name;
        internal TrackableBehaviour behaviour;
    }

    public class DataSet
    {
        List<Trackable> trackables = new List<Trackable>();
        public string Path { get; private set; }

        public bool Load(string name)
        {
            string path = System.IO.Path.Combine(Application.streamingAssetsPath, "Vuforia", name + ".xml");
            if (!File.Exists(path)) return false;
            Path = path;
            foreach (XElement e in XDocument.Load(path).Descendants().Where(e => e.Attribute("name") != null))
                trackables.Add(new Trackable { Name = e.Attribute("name").Value });
            return true;
        }

        public IEnumerable<Trackable> GetTrackables() { return trackables; }
    }

    public class Tracker { }

    public class ObjectTracker : Tracker
    {
        List<DataSet> active = new List<DataSet>();

        public DataSet CreateDataSet() { return new DataSet(); }
        public IEnumerable<DataSet> GetActiveDataSets() { return active.ToList(); }

        /// <summary>Each target gets, once, a GameObject "New GameObject" with a TrackableBehaviour.</summary>
        public bool ActivateDataSet(DataSet dataSet)
        {
            if (!active.Contains(dataSet)) active.Add(dataSet);
            foreach (Trackable t in dataSet.GetTrackables().Where(t => !t.behaviour))
            {
                t.behaviour = new GameObject("New GameObject").AddComponent<TrackableBehaviour>();
                t.behaviour.TrackableName = t.Name;
            }
            return true;
        }

        public bool DeactivateDataSet(DataSet dataSet) { return active.Remove(dataSet); }
        /// <summary>
        /// Vuforia also destroys the trackables' objects when destroyTrackables is true. This stub
        /// ignores the flag and only drops the set from the active list.
        /// </summary>
        public bool DestroyDataSet(DataSet dataSet, bool destroyTrackables) { return active.Remove(dataSet); }
        /// <summary>
        /// Start and Stop do nothing here, and Start always reports success.
        /// </summary>
        public bool Start() { return true; }
        public void Stop() { }
    }

    public class StateManager
    {
        public IEnumerable<TrackableBehaviour> GetTrackableBehaviours()
        {
            return Host.objects.SelectMany(o => o.components).OfType<TrackableBehaviour>().ToList();
        }

        public void DestroyTrackableBehavioursForTrackable(Trackable trackable, bool destroyGameObject)
        {
            if (trackable.behaviour) Object.Destroy(destroyGameObject ? trackable.behaviour.gameObject : (Object)trackable.behaviour);
        }
    }

    public class TrackerManager
    {
        public static TrackerManager Instance { get; } = new TrackerManager();
        ObjectTracker tracker = new ObjectTracker();
        StateManager stateManager = new StateManager();
        public T GetTracker<T>() where T : Tracker { return tracker as T; }
        public StateManager GetStateManager() { return stateManager; }
    }

    public class CameraDevice
    {
        public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_CONTINUOUSAUTO }
        public static CameraDevice Instance { get; } = new CameraDevice();
        public FocusMode focusMode;
        public bool SetFocusMode(FocusMode mode) { focusMode = mode; return true; }
    }
}
