/*
 * Swaps Vuforia object-tracker datasets at runtime through two static helpers. DeactivateDataset
 * deactivates every active dataset and destroys those whose path contains the given name, together
 * with their trackable behaviours. It reactivates the rest while the tracker is stopped.
 * LoadDataSet loads a dataset by name and activates it between a tracker stop and start. It then
 * renames the newly generated trackable GameObjects and attaches DefaultTrackableEventHandler and
 * TurnOffBehaviour to them.
 */
using System.Collections.Generic;
using UnityEngine;
using Vuforia;
using System.Linq;

public class LoadAndUpDataSet : MonoBehaviour
{
        /// <summary>
        /// 这个方法是关闭数据集，给数据集传一个字符串
        /// </summary>
        /// <param name="datasetName">数据集名称</param>
        public static void DeactivateDataset(string datasetName)
        {
            var tracker = TrackerManager.Instance.GetTracker<ObjectTracker>(); //给物体追踪器赋值
            // ToList takes a snapshot, so the loop iterates over a copy while datasets are
            // deactivated and destroyed.
            List<DataSet> activeDatasets = tracker.GetActiveDataSets().ToList(); //激活的数据集存放在列表里
            List<DataSet> inactiveDataSetsToBeActivated = new List<DataSet>();   //新建一个列表存放要重新打开的数据集


            //遍历数据集列表
            foreach (var ds in activeDatasets)
            {
                Debug.LogError(ds.Path);
                // Every active dataset is deactivated here, including the ones that will be kept;
                // those are reactivated after the loop.
                tracker.DeactivateDataSet(ds); //关闭数据集

                //进行一个判断，如果数据集不包含要关闭的数据集，（我们只需要关闭之前的数据集）
                if (!ds.Path.Contains(datasetName))
                {
                    // The test above is a substring match on the path. For example, the name
                    // "rubbishONE" removes every dataset whose path contains it and keeps all
                    // others.
                    inactiveDataSetsToBeActivated.Add(ds); //如果不等于之前的场景，就放在列表里，再打开
                }
                //如果是之前的场景，需要进行切换,销毁
                else
                {
                    tracker.DestroyDataSet(ds, false); //要把需要被关闭的数据集由atcive变成inactive,销毁数据集
                                                       //循环遍历数据集里的Trackables
                    foreach (var trackable in ds.GetTrackables())
                    {
                        //在这里，销毁基于trackable生成的组件
                        TrackerManager.Instance.GetStateManager().DestroyTrackableBehavioursForTrackable(trackable, false);
                    }
                }
            }

            //停止追踪器
            tracker.Stop();

            //每次切换，先关闭之前的数据集，再打开现在的数据集，不能同时打开，同
            //时引用数据集
            //循环遍历需要激活的数据集列表
            foreach (var v in inactiveDataSetsToBeActivated)
            {
                // Kept datasets are reactivated only while the tracker is stopped, and the Start
                // below resumes tracking with them.
                tracker.ActivateDataSet(v);
            }

            //再启动追踪器
            tracker.Start();
        }

        /// <summary>
        /// 加载数据集并赋值给当前对象
        /// </summary>
        /// <param name="dataSetName"></param>
        public static void LoadDataSet(string dataSetName)
        {
            var tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();

            // The dataset is created before loading. If Load fails, it is never activated and only
            // an error is logged.
            DataSet dataSet = tracker.CreateDataSet();
            //如果加载的数据集成功，就停止追踪器，再把新加载的数据集打开
            if (dataSet.Load(dataSetName))
            {
                tracker.Stop();
                tracker.ActivateDataSet(dataSet);
                tracker.Start();

            // num counts renamed targets within this call only, so numbering restarts at 1 on each
            // load.
            int num = 0;

            //修改名称
            foreach (var trackable in TrackerManager.Instance.GetStateManager().GetTrackableBehaviours())
            {
                // Behaviours still named "New GameObject" are treated as the ones just generated.
                // The first becomes "1:DynamicImageTarget-" plus its trackable name, and each gets
                // a DefaultTrackableEventHandler and a TurnOffBehaviour.
                if (trackable.name == "New GameObject")
                {
                    trackable.gameObject.name = (++num) + ":" + "DynamicImageTarget-" + trackable.TrackableName;
                    trackable.gameObject.AddComponent<DefaultTrackableEventHandler>();
                    trackable.gameObject.AddComponent<TurnOffBehaviour>();

                }
            }

        }
            else
            {
                Debug.LogError("<color=yellow>Failed to load dataset: '" + dataSetName + "'</color>");
            }
        }
}
