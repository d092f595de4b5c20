/*
 * Adds file-system dataset operations on top of RSDataSet: browsing a dataset's contents or a
 * local backup, creating and updating a dataset with its content and extended property elements,
 * and restoring a dataset index. Browse methods follow the inherited send, receive and ack-parse
 * flow and return the raw response XML. Create, update and restore return the code from
 * sendAndReceiveAck. Results and errors are left in the inherited lastEventCode and
 * lastEventMessage, and a successful update drops the dataset's RSCaching entry.
 */
using System;
using System.Collections.Generic;
using RSWinConnection;
using TaldeDor;
using RSWinXml;

namespace DorvoRix.Comm
{
    class RSDataSet_fs : RSDataSet
    {
        /// <summary>
        /// Starts with lastEventCode at 0, so reading it before any call shows no error.
        /// </summary>
        internal RSDataSet_fs()
        {
            lastEventCode = 0;
        }

        /// <summary>
        /// Hides the base getDataSet and forwards to it unchanged, so the response and
        /// lastEventCode follow the base method.
        /// </summary>
        internal String getDataSet(String dataset_id)
        {
            return base.getDataSet(dataset_id);
        }

        /// <summary>
        /// Browses one path in a dataset's content with request 4700. A nonzero ack code does not
        /// return null here: the response is still parsed for its message and returned, so callers
        /// must check lastEventCode.
        /// </summary>
        internal String browseDataSet(RX_dataset dataset, String fscontent_id, String path)
        {
            RX_console_dataset_fs_browse reqDataset = new RX_console_dataset_fs_browse();
            reqDataset.SetAttribute(RX_console_dataset_fs_browse.AttributeKey.dataset_id.ToString(), dataset.GetAttribute(RX_dataset.AttributeKey.id.ToString()));
            reqDataset.SetAttribute(RX_console_dataset_fs_browse.AttributeKey.fscontent_id.ToString(), fscontent_id);
            reqDataset.SetAttribute(RX_console_dataset_fs_browse.AttributeKey.path_name.ToString(), RX_base.FormatXml(path));
            reqDataset.SetAttribute(RX_console_dataset_fs_browse.AttributeKey.include_only_exists.ToString(), "1");

            // The request object itself is passed here, not its ToXml string as in the base class
            // methods.
            lastEventCode = sendRequest(4700, reqDataset);
            if (lastEventCode != 0)
                return null;
            String response = receiveResponse();

            RX_ack ackResp = new RX_ack(response);
            if (ackResp != null && ackResp.GetAttribute(RX_ack.AttributeKey.event_code.ToString()) != null)
                lastEventCode = Int32.Parse(ackResp.GetAttribute(RX_ack.AttributeKey.event_code.ToString()));

            RX_console_dataset_fs_browse dataset_fs_browse = new RX_console_dataset_fs_browse(response);
            lastEventMessage = dataset_fs_browse.GetAttribute(RX_console_dataset_fs_browse.AttributeKey.message.ToString());

            return response;
        }

        /// <summary>
        /// Browses a local backup at the given backup timestamp and path with request 327, nesting
        /// the request inside the data agent element. It sets no lastEventMessage and returns the
        /// response even when the ack code is nonzero.
        /// </summary>
        internal String browseDataSetLocalBackup(RX_dataagent dataagent, RX_dataset dataset, String backuptimestamp, String path)
        {
            RX_local_backup_browse reqLocalbk = new RX_local_backup_browse();
            reqLocalbk.SetAttribute(RX_local_backup_browse.AttributeKey.dataset_id.ToString(), dataset.GetAttribute(RX_dataset.AttributeKey.id.ToString()));
            reqLocalbk.SetAttribute(RX_local_backup_browse.AttributeKey.timestamp_backup.ToString(), backuptimestamp);
            reqLocalbk.SetAttribute(RX_local_backup_browse.AttributeKey.path_name.ToString(), RX_base.FormatXml(path));

            lastEventCode = sendRequest(327, dataagent.WriteStartElement() + reqLocalbk.ToXml() + dataagent.WriteEndElement());
            if (lastEventCode != 0)
                return null;
            String response = receiveResponse();

            RX_ack ackResp = new RX_ack(response);
            if (ackResp != null && ackResp.GetAttribute(RX_ack.AttributeKey.event_code.ToString()) != null)
                lastEventCode = Int32.Parse(ackResp.GetAttribute(RX_ack.AttributeKey.event_code.ToString()));

            return response;
        }

        /// <summary>
        /// Uses the same request 4700 as the path overload, but takes the content id from the
        /// fscontent element and sets no path_name.
        /// </summary>
        internal String browseDataSet(RX_dataset dataset, RX_fscontent fscontent)
        {
            RX_console_dataset_fs_browse reqDataset = new RX_console_dataset_fs_browse();
            reqDataset.SetAttribute(RX_console_dataset_fs_browse.AttributeKey.dataset_id.ToString(), dataset.GetAttribute(RX_dataset.AttributeKey.id.ToString()));
            reqDataset.SetAttribute(RX_console_dataset_fs_browse.AttributeKey.fscontent_id.ToString(), fscontent.GetAttribute(RX_fscontent.AttributeKey.fscontent_id.ToString()));
            reqDataset.SetAttribute(RX_console_dataset_fs_browse.AttributeKey.include_only_exists.ToString(), "1");

            lastEventCode = sendRequest(4700, reqDataset);
            if (lastEventCode != 0)
                return null;
            String response = receiveResponse();

            RX_ack ackResp = new RX_ack(response);
            if (ackResp != null && ackResp.GetAttribute(RX_ack.AttributeKey.event_code.ToString()) != null)
                lastEventCode = Int32.Parse(ackResp.GetAttribute(RX_ack.AttributeKey.event_code.ToString()));

            RX_console_dataset_fs_browse dataset_fs_browse = new RX_console_dataset_fs_browse(response);
            lastEventMessage = dataset_fs_browse.GetAttribute(RX_console_dataset_fs_browse.AttributeKey.message.ToString());

            return response;
        }

        /// <summary>
        /// Builds the dataset element with all content elements first, then all extended property
        /// elements, and sends it with request 4802. Null or empty lists add nothing, and no cache
        /// entry is removed on create.
        /// </summary>
        internal int createDataSet(RX_dataset dataset, List<RX_fscontent> fscontentList, List<RX_dataset_extprop> dsextLst)
        {
            String req_xml = dataset.WriteStartElement();

            if (fscontentList != null && fscontentList.Count > 0)
            {
                for (int i = 0; i < fscontentList.Count; i++)
                {
                    req_xml = req_xml + fscontentList[i].ToXml();
                }
            }

            if (dsextLst != null && dsextLst.Count > 0)
            {
                for (int i = 0; i < dsextLst.Count; i++)
                {
                    req_xml = req_xml + dsextLst[i].ToXml();
                }
            }

            req_xml = req_xml + dataset.WriteEndElement();

            return sendAndReceiveAck(4802, req_xml);
        }

        /// <summary>
        /// Builds the same body as createDataSet and sends it with request 4811.
        /// </summary>
        internal int updateDataSet(RX_dataset dataset, List<RX_fscontent> fscontentList, List<RX_dataset_extprop> dsextLst)
        {
            String req_xml = dataset.WriteStartElement();

            if (fscontentList != null && fscontentList.Count > 0)
            {
                for (int i = 0; i < fscontentList.Count; i++)
                {
                    req_xml = req_xml + fscontentList[i].ToXml();
                }
            }

            if (dsextLst != null && dsextLst.Count > 0)
            {
                for (int i = 0; i < dsextLst.Count; i++)
                {
                    req_xml = req_xml + dsextLst[i].ToXml();
                }
            }

            req_xml = req_xml + dataset.WriteEndElement();

            int evCode = sendAndReceiveAck(4811, req_xml);

            // Unlike the single-argument base updateDataSet, this removes the cache entry only
            // after a zero ack code, so a failed update leaves it in place.
            if (evCode == 0)
            {
                String dataset_key = RX_dataset.NodeName + ";dt=" + dataset.GetAttribute(RX_dataset.AttributeKey.id.ToString());
                RSCaching.remove(RSCaching.CacheKey_Header_DataSet, dataset_key);
            }

            return evCode;
        }

        /// <summary>
        /// Sends a request 4830 to restore the index of the dataset with the given id, and returns
        /// the ack code.
        /// </summary>
        internal int restoreDataSetIndex(String dataset_id)
        {
            RX_dataset_index_restore reqXml = new RX_dataset_index_restore();
            reqXml.P_dataset_id = dataset_id;

            int response = sendAndReceiveAck(4830, reqXml.ToXml());

            return response;
        }
    }
}
