/*
 * Wraps dataset requests over the RSBase connection: each method builds an XML body from RSWinXml
 * element objects, sends it with a numeric request code, and gets back either an ack code or a
 * full XML response. Query methods call sendRequest and then receiveResponse. They read the reply
 * as an RX_ack to copy its event_code into lastEventCode, and on success copy a message attribute
 * into lastEventMessage before returning the raw XML. Change methods go through sendAndReceiveAck
 * and return its code. Some update methods also drop RSCaching entries keyed by the dataset id.
 */
using System;
using System.Collections.Generic;
using RSWinConnection;
using TaldeDor;
using RSWinXml;

namespace DorvoRix.Comm
{
    /// <summary>
    /// Holds no fields of its own; every method reads and writes the inherited lastEventCode and
    /// lastEventMessage, so a caller must read them right after a call, before the next call
    /// overwrites them.
    /// </summary>
    class RSDataSet : RSBase
    {
        /// <summary>
        /// Lists datasets for an agent and data agent pair with request 5415. Returns null when the
        /// send fails or the ack carries a nonzero event_code, else the raw response XML, with its
        /// message attribute in lastEventMessage.
        /// </summary>
        internal String getDataSetList(String agent_id, String dataagent_id)
        {
            RX_console_dataset_list_get reqDatasetList = new RX_console_dataset_list_get();
            reqDatasetList.SetAttribute(RX_console_dataset_list_get.AttributeKey.agent_id.ToString(), agent_id);
            reqDatasetList.SetAttribute(RX_console_dataset_list_get.AttributeKey.dataagent_id.ToString(), dataagent_id);

            // A nonzero send result returns here, before receiveResponse is called.
            lastEventCode = sendRequest(5415, reqDatasetList.ToXml());
            if(lastEventCode != 0)
                return null;
            String response = receiveResponse();

            // The same response text is read twice: first as an ack for event_code, then as the
            // list element for its message. Int32.Parse throws FormatException if event_code is
            // present but not an integer. When the attribute is absent, the send result stays in
            // lastEventCode.
            RX_ack ackResp = new RX_ack(response);
            if (ackResp != null && ackResp.GetAttribute(RX_ack.AttributeKey.event_code.ToString()) != null)
                lastEventCode = Int32.Parse(ackResp.GetAttribute(RX_ack.AttributeKey.event_code.ToString()));

            if (lastEventCode != 0)
                return null;
            RX_console_dataset_list_get datasetList = new RX_console_dataset_list_get(response);
            lastEventMessage = datasetList.GetAttribute(RX_console_dataset_list_get.AttributeKey.message.ToString());

            return response;
        }

        /// <summary>
        /// Fetches the point-in-time restore data of one dataset with request 4705. It uses the
        /// same null-on-error flow as getDataSetList, but lastEventMessage takes the
        /// unchanged_reason attribute rather than a message.
        /// </summary>
        internal String getDataSetTaskHistoryPointOfTime(String dataset_id)
        {
            RX_console_dataset_restore_pot reqDatasetTaskHist = new RX_console_dataset_restore_pot();
            reqDatasetTaskHist.SetAttribute(RX_console_dataset_restore_pot.AttributeKey.dataset_id.ToString(), dataset_id);

            lastEventCode = sendRequest(4705, reqDatasetTaskHist.ToXml());
            if (lastEventCode != 0)
                return null;
            String response = receiveResponse();

            RX_ack ackResp = new RX_ack(response);
            if (ackResp != null && ackResp.GetAttribute(RX_ack.AttributeKey.event_code.ToString()) != null)
                lastEventCode = Int32.Parse(ackResp.GetAttribute(RX_ack.AttributeKey.event_code.ToString()));

            if (lastEventCode != 0)
                return null;
            RX_console_dataset_restore_pot datasetPOT = new RX_console_dataset_restore_pot(response);
            lastEventMessage = datasetPOT.GetAttribute(RX_console_dataset_restore_pot.AttributeKey.unchanged_reason.ToString());

            return response;
        }

        /// <summary>
        /// Returns the versions of one file-system object as a list parsed by
        /// RX_fsobject_task.fromXml2List, or null on a send or ack error.
        /// </summary>
        internal List<RX_fsobject_task> getFSObjectFileVersions(String fscontent_id, String fsobject_fullname)
        {
            List<RX_fsobject_task> fsobject_task_list = null;

            RX_console_fsobject_versions dataset_fsobject = new RX_console_fsobject_versions();
            dataset_fsobject.SetAttribute(RX_console_fsobject_versions.AttributeKey.fscontent_id.ToString(), fscontent_id);
            // The path goes through RX_base.FormatXml before becoming an attribute, and
            // include_only_exists is fixed at "1" for every call.
            dataset_fsobject.SetAttribute(RX_console_fsobject_versions.AttributeKey.path_name.ToString(), RX_base.FormatXml(fsobject_fullname));
            dataset_fsobject.SetAttribute(RX_console_fsobject_versions.AttributeKey.include_only_exists.ToString(), "1");

            lastEventCode = sendRequest(4712, dataset_fsobject.ToXml());
            if (lastEventCode != 0)
                return null;
            String response = receiveResponse();

            RX_ack ackResp = new RX_ack(response);
            if (ackResp != null && ackResp.GetAttribute(RX_ack.AttributeKey.event_code.ToString()) != null)
                lastEventCode = Int32.Parse(ackResp.GetAttribute(RX_ack.AttributeKey.event_code.ToString()));

            if (lastEventCode != 0)
                return null;
            RX_console_fsobject_versions datasetversions = new RX_console_fsobject_versions(response);
            lastEventMessage = datasetversions.GetAttribute(RX_console_fsobject_versions.AttributeKey.message.ToString());

            // The list is parsed from the whole response text, not from the datasetversions
            // element built above.
            if (response != null)
                fsobject_task_list = RX_fsobject_task.fromXml2List(response);

            return fsobject_task_list;
        }

        /// <summary>
        /// Fetches one dataset by id with request 5412. Neither the send result nor the ack code
        /// stops this method: it reads and returns the response in every case, so callers must
        /// check lastEventCode. The event_message attribute, not message, goes to lastEventMessage.
        /// </summary>
        internal String getDataSet(String dataset_id)
        {
            RX_console_dataset_get reqDataset = new RX_console_dataset_get();
            reqDataset.SetAttribute(RX_console_dataset_get.AttributeKey.dataset_id.ToString(), dataset_id);
            lastEventCode = sendRequest(5412, reqDataset.ToXml());

            String response = receiveResponse();
            RX_ack ackResp = new RX_ack(response);
            if (ackResp != null && ackResp.GetAttribute(RX_ack.AttributeKey.event_code.ToString()) != null)
                lastEventCode = Int32.Parse(ackResp.GetAttribute(RX_ack.AttributeKey.event_code.ToString()));

            RX_console_dataset_get checkDataset = new RX_console_dataset_get(response);
            lastEventMessage = checkDataset.GetAttribute(RX_console_dataset_get.AttributeKey.event_message.ToString());

            return response;
        }

        /// <summary>
        /// Uses the same request code and flow as getDataSet, but selects by fscontent_id instead
        /// of dataset_id.
        /// </summary>
        internal String getDataSetByContent(String content_id)
        {
            RX_console_dataset_get reqDataset = new RX_console_dataset_get();
            reqDataset.SetAttribute(RX_console_dataset_get.AttributeKey.fscontent_id.ToString(), content_id);
            lastEventCode = sendRequest(5412, reqDataset.ToXml());

            String response = receiveResponse();
            RX_ack ackResp = new RX_ack(response);
            if (ackResp != null && ackResp.GetAttribute(RX_ack.AttributeKey.event_code.ToString()) != null)
                lastEventCode = Int32.Parse(ackResp.GetAttribute(RX_ack.AttributeKey.event_code.ToString()));

            RX_console_dataset_get checkDataset = new RX_console_dataset_get(response);
            lastEventMessage = checkDataset.GetAttribute(RX_console_dataset_get.AttributeKey.event_message.ToString());

            return response;
        }

        /// <summary>
        /// Sends the dataset element alone with request 339 and returns the ack code from
        /// sendAndReceiveAck.
        /// </summary>
        internal int deleteDataSet(RX_dataset dataset)
        {
            return sendAndReceiveAck(339, dataset.ToXml());
        }

        /// <summary>
        /// Sends every dataset in one request 4458 as back-to-back elements with no enclosing
        /// element. An empty list sends an empty string; a null list throws NullReferenceException
        /// at Count.
        /// </summary>
        internal int purgeDataSet(List<RX_dataset> lst_dataset)
        {
            String dataset_xml = "";

            for (int i = 0; i < lst_dataset.Count; i++)
            {
                RX_dataset dataset = lst_dataset[i];
                dataset_xml = dataset_xml + dataset.ToXml();
            }

            return sendAndReceiveAck(4458, dataset_xml);
        }

        internal int updateDataSet(RX_dataset dataset)
        {
            // The cache key is NodeName, then ";dt=", then the dataset's id attribute; with id 17
            // it becomes NodeName + ";dt=17".
            String dataset_key = RX_dataset.NodeName + ";dt=" + dataset.GetAttribute(RX_dataset.AttributeKey.id.ToString());

            // The cached entry is dropped before the request is sent, so it is gone even if
            // request 4807 fails.
            RSCaching.remove(RSCaching.CacheKey_Header_DataSet, dataset_key);

            return sendAndReceiveAck(4807, dataset.ToXml());
        }

        /// <summary>
        /// Sends the retention elements nested inside the dataset element with request 4429.
        /// </summary>
        internal int updateRetention(RX_dataset dataset, List<RX_retention> retention_list)
        {
            // An empty list returns 0 with nothing sent, while a null list passes this check and
            // sends the dataset element with no children.
            if (retention_list != null && retention_list.Count <= 0)
                return 0;

            String req_xml = dataset.WriteStartElement();

            if (retention_list != null && retention_list.Count > 0)
            {
                for (int i = 0; i < retention_list.Count; i++)
                    req_xml = req_xml + retention_list[i].ToXml();
            }

            req_xml = req_xml + dataset.WriteEndElement();

            lastEventCode = sendAndReceiveAck(4429, req_xml);

            // Only on success are the ring cache header and this dataset's entry removed, using
            // the same key form as updateDataSet.
            if (lastEventCode == 0)
            {
                RSCaching.remove(RSCaching.CacheKey_Header_Ring);

                String dataset_key = RX_dataset.NodeName + ";dt=" + dataset.GetAttribute(RX_dataset.AttributeKey.id.ToString());
                RSCaching.remove(RSCaching.CacheKey_Header_DataSet, dataset_key);
            }

            return lastEventCode;
        }

        /// <summary>
        /// Sends the schedule parameters nested in the dataset element with request 4851. The FTP
        /// and local disk methods below build the same body and differ only in request code (4874
        /// and 4713). A null or empty list sends the bare dataset element.
        /// </summary>
        internal int restoreFromAmazonS3(RX_dataset dataset, List<RX_sched_param> paramList)
        {
            String req_xml = dataset.WriteStartElement();

            if (paramList != null && paramList.Count > 0)
            {
                for (int i = 0; i < paramList.Count; i++)
                    req_xml = req_xml + paramList[i].ToXml();
            }

            req_xml = req_xml + dataset.WriteEndElement();

            lastEventCode = sendAndReceiveAck(4851, req_xml);

            return lastEventCode;
        }

        internal int restoreFromFTPServer(RX_dataset dataset, List<RX_sched_param> paramList)
        {
            String req_xml = dataset.WriteStartElement();

            if (paramList != null && paramList.Count > 0)
            {
                for (int i = 0; i < paramList.Count; i++)
                    req_xml = req_xml + paramList[i].ToXml();
            }

            req_xml = req_xml + dataset.WriteEndElement();

            lastEventCode = sendAndReceiveAck(4874, req_xml);

            return lastEventCode;
        }

        internal int restoreFromLocalDisk(RX_dataset dataset, List<RX_sched_param> paramList)
        {
            String req_xml = dataset.WriteStartElement();

            if (paramList != null && paramList.Count > 0)
            {
                for (int i = 0; i < paramList.Count; i++)
                    req_xml = req_xml + paramList[i].ToXml();
            }

            req_xml = req_xml + dataset.WriteEndElement();

            lastEventCode = sendAndReceiveAck(4713, req_xml);

            return lastEventCode;
        }

        /// <summary>
        /// Returns raw task history XML for one dataset, filtered by finish time from starttime and
        /// by task code; fromindex is sent as "1" or "0" in updated_dataset_index. Returns null on
        /// a send or ack error and leaves lastEventMessage untouched.
        /// </summary>
        internal String getTaskHistory(String dataset_id, Int64 starttime, int tasktype_id, bool fromindex)
        {
            RX_console_dataset_task_history_get reqDset = new RX_console_dataset_task_history_get();
            reqDset.SetAttribute(RX_console_dataset_task_history_get.AttributeKey.timestamp_finished_from.ToString(), starttime.ToString());
            reqDset.SetAttribute(RX_console_dataset_task_history_get.AttributeKey.dataset_id.ToString(), dataset_id);
            reqDset.SetAttribute(RX_console_dataset_task_history_get.AttributeKey.taskgroup_taskcode.ToString(), tasktype_id.ToString());

            if (fromindex)
                reqDset.SetAttribute(RX_console_dataset_task_history_get.AttributeKey.updated_dataset_index.ToString(), "1");
            else
                reqDset.SetAttribute(RX_console_dataset_task_history_get.AttributeKey.updated_dataset_index.ToString(), "0");

            lastEventCode = sendRequest(5445, reqDset.ToXml());
            if (lastEventCode != 0)
                return null;
            String response = receiveResponse();

            RX_ack ackResp = new RX_ack(response);
            if (ackResp.GetAttribute(RX_ack.AttributeKey.event_code.ToString()) != null)
                lastEventCode = Int32.Parse(ackResp.GetAttribute(RX_ack.AttributeKey.event_code.ToString()));
            if (lastEventCode != 0)
                return null;

            return response;
        }

        /// <summary>
        /// Marks one version of a file-system object as non-restorable with request 4464. The
        /// version is picked by content id, path and task id, and the status is sent as the integer
        /// value of the enum member.
        /// </summary>
        internal int markVersionDeleted(RX_fsobject fsobject, RX_fsobject_task fsobject_task)
        {
            RX_object_version_index_update indexUpdate = new RX_object_version_index_update();
            indexUpdate.SetAttribute(RX_object_version_index_update.AttributeKey.fscontent_id.ToString(), fsobject.P_fscontent_id);
            indexUpdate.SetAttribute(RX_object_version_index_update.AttributeKey.path_name.ToString(), RX_base.FormatXml(fsobject.P_path));
            indexUpdate.SetAttribute(RX_object_version_index_update.AttributeKey.recovery_point_status.ToString(),
                                     System.Convert.ToString((int)RSWinXml.RX_object_version_index_update.RecoveryPointStatus.RECOVERY_POINTS_NON_RESTORABLE));
            indexUpdate.SetAttribute(RX_object_version_index_update.AttributeKey.task_id.ToString(), fsobject_task.P_id);

            lastEventCode = sendAndReceiveAck(4464, indexUpdate.ToXml());

            return lastEventCode;
        }

        /// <summary>
        /// Sends one index update per object, each with only content id and path and no status or
        /// task id, all nested in the dataset element with request 4465. A null or empty list
        /// returns 0 without sending.
        /// </summary>
        internal int markFilesDeleted(RX_dataset dataset, List<RX_fsobject> lst_fsobject)
        {
            if (lst_fsobject == null || lst_fsobject.Count <= 0)
                return 0;

            String req_xml = "";
            for (int i = 0; i < lst_fsobject.Count; i++)
            {
                RX_fsobject fsobj = lst_fsobject[i];

                RX_object_version_index_update indexUpdate = new RX_object_version_index_update();
                indexUpdate.SetAttribute(RX_object_version_index_update.AttributeKey.fscontent_id.ToString(), fsobj.P_fscontent_id);
                indexUpdate.SetAttribute(RX_object_version_index_update.AttributeKey.path_name.ToString(), RX_base.FormatXml(fsobj.P_path));
                req_xml = req_xml + indexUpdate.ToXml();
            }

            lastEventCode = sendAndReceiveAck(4465, dataset.WriteStartElement() + req_xml + dataset.WriteEndElement());

            return lastEventCode;
        }
    }
}
