/*
 * Relays Vuforia tracking changes for the trackable on the same GameObject to the event center.
 * Start registers this handler with that TrackableBehaviour, and OnDestroy unregisters it. In
 * between, each state change is sorted into found or lost. Both outcomes broadcast
 * EventsType.RecognizedTarget, carrying either the GameObject's name or the string "disPlay".
 */
using UnityEngine;
using Vuforia;

public class DefaultTrackableEventHandler : MonoBehaviour,
                                            ITrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES

    protected TrackableBehaviour mTrackableBehaviour;
    /// <summary>
    /// These fields hold the previous and new status from the last call to OnTrackableStateChanged.
    /// </summary>
    protected TrackableBehaviour.Status m_PreviousStatus;
    protected TrackableBehaviour.Status m_NewStatus;

    #endregion // PRIVATE_MEMBER_VARIABLES



    #region UNTIY_MONOBEHAVIOUR_METHODS

    protected virtual void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }

    protected virtual void OnDestroy()
    {
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.UnregisterTrackableEventHandler(this);
        }
    }

    #endregion // UNTIY_MONOBEHAVIOUR_METHODS



    #region PUBLIC_METHODS

    /// <summary>
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        m_PreviousStatus = previousStatus;
        m_NewStatus = newStatus;

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " " + mTrackableBehaviour.CurrentStatus + " -- " + mTrackableBehaviour.CurrentStatusInfo);

        // DETECTED or TRACKED counts as found. Every other status, including NO_POSE after
        // TRACKED, reaches OnTrackingLost through one of the two branches below.
        if (newStatus == TrackableBehaviour.Status.DETECTED || newStatus == TrackableBehaviour.Status.TRACKED)
        {
            OnTrackingFound();
        }
        else if (previousStatus == TrackableBehaviour.Status.TRACKED &&
                 newStatus == TrackableBehaviour.Status.NO_POSE)
        {
            OnTrackingLost();
        }
        else
        {
            OnTrackingLost();
            // this also includes lost of Extended Tracking          
        }
    }

    #endregion // PUBLIC_METHODS



    #region PROTECTED_METHODS


    protected virtual void OnTrackingFound()
    {
        if (mTrackableBehaviour)
        {

            // Listeners receive the GameObject name. For targets created by
            // LoadAndUpDataSet.LoadDataSet, that name has the form "1:DynamicImageTarget-" plus
            // the trackable name.
            EventCenter.Broadcast(EventsType.RecognizedTarget, mTrackableBehaviour.gameObject.name);
        }
    }


    protected virtual void OnTrackingLost()
    {
        // Lost uses the same event type as found, so listeners tell the two apart by the "disPlay"
        // argument.
        EventCenter.Broadcast(EventsType.RecognizedTarget, "disPlay");
    }
    #endregion // PROTECTED_METHODS
}
