/*
 * Task operations sent to the data agent through the inherited sendRequest. Each method builds an
 * XML request from attribute setters, sends it under one message type and, for queries, reads the
 * reply with receiveResponse. Queries return the raw reply string, or null when the send fails or
 * the reply's ack carries a nonzero errorcode, with the reason left in lastEventCode. Suspend,
 * resume and kill share one request shape: the task element, optionally wrapping a dataserver
 * routing block. Task history queries are cached by their full filter set, so repeating an
 * identical query skips the network.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RSWinXml;
using RSWinUtil;
using TaldeDor;
using BelriVan;
using DorvoRix.Comm;
using System.Xml.XPath;

namespace DorvoRix.Comm
{
    class RSTask : RSBase
    {
        //constructor
        internal RSTask()
            : base()
        {
            lastEventCode = 0;
        }

        /// <summary>
        /// Sends the import request and returns the resulting code. The request nests a dataserver
        /// routing block and each mount path inside the import element, so two mount paths give
        /// import-start + sendto + mp1 + mp2 + import-end. After a successful send,
        /// lastEventMessage is taken from the reply's Xml_Response attribute even when the ack's
        /// errorcode is nonzero.
        /// </summary>
        internal int importDataFromLocalDisk(RX_dataserver dataserver,
            string dataFolder,
            List<RX_mountpath> lst_mountpath)
        {
            RX_console_dataserver_local_data_import consoledataimport =
                new RX_console_dataserver_local_data_import();
            consoledataimport.SetAttribute(
                RX_console_dataserver_local_data_import.AttributeKey.Data_Folder.ToString(),
                RX_base.FormatXml(dataFolder));

            string xmlblob = consoledataimport.WriteStartElement();
            RX_sendto_dataserver sendto = new RX_sendto_dataserver();
            // The dataserver's own keys differ from the routing block's: Server_name is copied
            // into Dataserver_name and Server_ip_address into Dataserver_ipaddress.
            sendto.SetAttribute(RX_sendto_dataserver.AttributeKey.Dataserver_id.ToString(),
                dataserver.GetAttribute(RX_dataserver.AttributeKey.Dataserver_id.ToString()));
            sendto.SetAttribute(RX_sendto_dataserver.AttributeKey.Dataserver_name.ToString(),
                dataserver.GetAttribute(RX_dataserver.AttributeKey.Server_name.ToString()));
            sendto.SetAttribute(RX_sendto_dataserver.AttributeKey.Dataserver_ipaddress.ToString(),
                dataserver.GetAttribute(RX_dataserver.AttributeKey.Server_ip_address.ToString()));
            xmlblob += sendto.ToXml();
            // A null list sends no mount paths instead of failing.
            if (lst_mountpath != null)
            {
                foreach (RX_mountpath m in lst_mountpath)
                {
                    xmlblob += m.ToXml();
                }
            }

            xmlblob += consoledataimport.WriteEndElement();
            // Returning on a transport failure keeps the code from reading a reply that may be
            // left over from an earlier call.
            lastEventCode = sendRequest((ushort)RSMessage.MessageType.RS_MSG_TASK_IMPORT_DATA_LOCAL, xmlblob);
            if (lastEventCode != 0)
                return lastEventCode;

            String strResponse = receiveResponse();
            RX_ack ack_obj = new RX_ack(strResponse);
            if (ack_obj != null)
            {
                // An ack without errorcode keeps the 0 from sendRequest; a non-numeric value makes
                // int.Parse throw to the caller, because nothing in this class catches it.
                if (ack_obj.GetAttribute(RX_ack.AttributeKey.errorcode.ToString()) != null)
                    lastEventCode = int.Parse(ack_obj.GetAttribute(RX_ack.AttributeKey.errorcode.ToString()));
            }
            RX_console_task_list_get task_list = new RX_console_task_list_get(strResponse);
            lastEventMessage = task_list.GetAttribute(RX_console_task_list_get.AttributeKey.Xml_Response.ToString());
            return lastEventCode;
        }

        /// <summary>
        /// Builds a filter from every argument, sending taskstate as its integer value and the ids
        /// unchanged, and returns the full reply XML on success. lastEventMessage gets the reply's
        /// Xml_Response attribute only on success.
        /// </summary>
        internal String getTaskList(
            long startTime,
            long endTime,
            RSC_taskstate taskstate_id,
            String dataagent_id,
            String dataserver_id,
            String task_id,
            String user_id,
            String dataset_id,
            String sched_id,
            String mountpathpool_id
            )
        {
            RX_console_task_list_get obj =
                new RX_console_task_list_get();

            obj.SetAttribute(
                RX_console_task_list_get.AttributeKey.Start_Time.ToString(),
                startTime.ToString());
            obj.SetAttribute(
                RX_console_task_list_get.AttributeKey.End_Time.ToString(),
                endTime.ToString());
            obj.SetAttribute(
                RX_console_task_list_get.AttributeKey.Taskstate_Id.ToString(),
                ((int)taskstate_id).ToString());
            obj.SetAttribute(
                RX_console_task_list_get.AttributeKey.Dataagent_Id.ToString(),
                dataagent_id);
            obj.SetAttribute(RX_console_task_list_get.AttributeKey.Dataserver_Id.ToString(),
                dataserver_id);
            obj.SetAttribute(
                RX_console_task_list_get.AttributeKey.Task_Id.ToString(),
                task_id);
            obj.SetAttribute(
                RX_console_task_list_get.AttributeKey.User_Id.ToString(),
                user_id);
            obj.SetAttribute(
                RX_console_task_list_get.AttributeKey.Dataset_Id.ToString(),
                dataset_id);
            obj.SetAttribute(
                RX_console_task_list_get.AttributeKey.Sched_Id.ToString(),
                sched_id);
            obj.SetAttribute(
                RX_console_task_list_get.AttributeKey.Mountpathpool_Id.ToString(),
                mountpathpool_id);

            // Because every failure returns null, the caller must read getLastEventCode to tell a
            // transport error from a server error.
            lastEventCode = sendRequest((ushort)RSMessage.MessageType.RS_MSG_TASK_GET_LIST,
                obj.ToXml());
            if (lastEventCode != 0)
                return null;

            String strResponse = receiveResponse();

            RX_ack ack_obj = new RX_ack(strResponse);
            if (ack_obj != null)
            {
                if (ack_obj.GetAttribute(RX_ack.AttributeKey.errorcode.ToString()) != null)
                    lastEventCode = int.Parse(ack_obj.GetAttribute(RX_ack.AttributeKey.errorcode.ToString()));
            }
            if (lastEventCode != 0)
            {
                return null;
            }

            RX_console_task_list_get task_list = new RX_console_task_list_get(strResponse);
            lastEventMessage = task_list.GetAttribute(RX_console_task_list_get.AttributeKey.Xml_Response.ToString());
            return strResponse;
        }

        /// <summary>
        /// Takes the same filters and returns the same kind of result as getTaskList, but uses the
        /// task history message type and checks a cache first.
        /// </summary>
        internal String getTaskHistoryList(
            long startTime,
            long endTime,
            RSC_taskstate taskstate_id,
            String dataagent_id,
            String dataserver_id,
            String task_id,
            String user_id,
            String dataset_id,
            String sched_id,
            String mountpathpool_id
            )
        {
            // Caching
            string cacheKey = RX_console_task_history_list_get.NodeName + ";st=" + startTime + ";et=" + endTime + ";ts=" + (int)taskstate_id + ";da=" + dataagent_id + ";ds=" + dataserver_id
                + ";t=" + task_id + ";u=" + user_id + ";d=" + dataset_id + ";s=" + sched_id + ";mp=" + mountpathpool_id;
            // The cache key joins every filter. For example, startTime 100, endTime 200, a state
            // whose value is 3 and all ids null give
            // NodeName;st=100;et=200;ts=3;da=;ds=;t=;u=;d=;s=;mp=, so a null id and an empty id
            // share one entry.
            string resXml = null;
            resXml = RSCaching.get(RSCaching.CacheKey_Header_TaskHistory, cacheKey);
            // A cache hit returns before any send, so lastEventCode and lastEventMessage keep the
            // values from whatever call ran before.
            if (resXml != null)
            {
                return resXml;
            }
            // end Caching
            RX_console_task_history_list_get obj =
                new RX_console_task_history_list_get();

            obj.SetAttribute(
                RX_console_task_history_list_get.AttributeKey.Start_Time.ToString(),
                startTime.ToString());
            obj.SetAttribute(
                RX_console_task_history_list_get.AttributeKey.End_Time.ToString(),
                endTime.ToString());
            obj.SetAttribute(
                RX_console_task_history_list_get.AttributeKey.Taskstate_Id.ToString(),
                ((int)taskstate_id).ToString());
            obj.SetAttribute(
                RX_console_task_history_list_get.AttributeKey.Dataagent_Id.ToString(),
                dataagent_id);
            obj.SetAttribute(RX_console_task_history_list_get.AttributeKey.Dataserver_Id.ToString(),
                dataserver_id);
            obj.SetAttribute(
                RX_console_task_history_list_get.AttributeKey.Task_Id.ToString(),
                task_id);
            obj.SetAttribute(
                RX_console_task_history_list_get.AttributeKey.User_Id.ToString(),
                user_id);
            obj.SetAttribute(
                RX_console_task_history_list_get.AttributeKey.Dataset_Id.ToString(),
                dataset_id);
            obj.SetAttribute(
                RX_console_task_history_list_get.AttributeKey.Sched_Id.ToString(),
                sched_id);
            obj.SetAttribute(
                RX_console_task_history_list_get.AttributeKey.Mountpathpool_Id.ToString(),
                mountpathpool_id);

            lastEventCode = sendRequest((ushort)RSMessage.MessageType.RS_MSG_TASK_HISTORY_GET_LIST,
                obj.ToXml());
            if (lastEventCode != 0)
                return null;

            resXml = receiveResponse();

            RX_ack ack_obj = new RX_ack(resXml);
            if (ack_obj != null)
            {
                if (ack_obj.GetAttribute(RX_ack.AttributeKey.errorcode.ToString()) != null)
                    lastEventCode = int.Parse(ack_obj.GetAttribute(RX_ack.AttributeKey.errorcode.ToString()));
            }
            if (lastEventCode != 0)
            {
                return null;
            }

            // Reaching here means the send worked and the ack code is 0, so only successful
            // replies are added to the cache below; failures return null earlier and are never
            // cached.
            RX_console_task_history_list_get task_list = new RX_console_task_history_list_get(resXml);
            lastEventMessage = task_list.GetAttribute(RX_console_task_history_list_get.AttributeKey.Xml_Response.ToString());

            // Caching
            RSCaching.add(RSCaching.CacheKey_Header_TaskHistory, cacheKey, resXml);
            return resXml;
        }

        /// <summary>
        /// Sends the task, with its optional routing block, as a suspend and returns sendRequest's
        /// code; the reply stays in response unread. If Taskstate_Id is missing or not numeric, the
        /// int.Parse below throws to the caller before anything is sent.
        /// </summary>
        internal int suspendTask(RX_task task, string user_id)
        {
            string blob = task.WriteStartElement();

            String dataserver_id = task.GetAttribute(RX_task.AttributeKey.Dataserver_Id.ToString());
            // The routing block is added only when the task names a dataserver; otherwise the blob
            // is just the task's start and end elements.
            if (!String.IsNullOrEmpty(dataserver_id))
            {
                RX_sendto_dataserver dta = new RX_sendto_dataserver();
                dta.SetAttribute(RX_sendto_dataserver.AttributeKey.Dataserver_id.ToString(), dataserver_id);
                dta.SetAttribute(RX_sendto_dataserver.AttributeKey.Dataserver_name.ToString(),
                    task.GetAttribute(RX_task.AttributeKey.Dataserver_Name.ToString()));
                dta.SetAttribute(RX_sendto_dataserver.AttributeKey.Dataserver_ipaddress.ToString(),
                    task.GetAttribute(RX_task.AttributeKey.Dataserver_IPAddress.ToString()));
                blob += dta.ToXml();
            }
            blob += task.WriteEndElement();
            int enumvalue = int.Parse(task.GetAttribute(RX_task.AttributeKey.Taskstate_Id.ToString()));

            lastEventCode = sendRequest((ushort)RSMessage.MessageType.RS_MSG_TASK_SUSPEND, blob);
            return lastEventCode;
        }

        /// <summary>
        /// Same request shape and same Taskstate_Id parse as suspendTask, sent as a resume; only
        /// the send code is returned.
        /// </summary>
        internal int resumeTask(RX_task task, string user_id)
        {
            string blob = task.WriteStartElement();

            String dataserver_id = task.GetAttribute(RX_task.AttributeKey.Dataserver_Id.ToString());
            if (!String.IsNullOrEmpty(dataserver_id))
            {
                RX_sendto_dataserver dta = new RX_sendto_dataserver();
                dta.SetAttribute(RX_sendto_dataserver.AttributeKey.Dataserver_id.ToString(), dataserver_id);
                dta.SetAttribute(RX_sendto_dataserver.AttributeKey.Dataserver_name.ToString(),
                    task.GetAttribute(RX_task.AttributeKey.Dataserver_Name.ToString()));
                dta.SetAttribute(RX_sendto_dataserver.AttributeKey.Dataserver_ipaddress.ToString(),
                    task.GetAttribute(RX_task.AttributeKey.Dataserver_IPAddress.ToString()));
                blob += dta.ToXml();
            }
            blob += task.WriteEndElement();
            int enumvalue = int.Parse(task.GetAttribute(RX_task.AttributeKey.Taskstate_Id.ToString()));

            ushort color_oid =
                (ushort)RSMessage.MessageType.RS_MSG_TASK_RESUME;
            lastEventCode = lastEventCode = sendRequest(color_oid, blob);
            return lastEventCode;
        }

        /// <summary>
        /// Same request shape as suspendTask, sent as a kill, with the same Taskstate_Id
        /// requirement before sending.
        /// </summary>
        internal int killTask(RX_task task, string user_id)
        {
            string blob = task.WriteStartElement();

            String dataserver_id = task.GetAttribute(RX_task.AttributeKey.Dataserver_Id.ToString());
            if (!String.IsNullOrEmpty(dataserver_id))
            {
                //contact data server
                RX_sendto_dataserver dta = new RX_sendto_dataserver();
                dta.SetAttribute(RX_sendto_dataserver.AttributeKey.Dataserver_id.ToString(), dataserver_id);
                dta.SetAttribute(RX_sendto_dataserver.AttributeKey.Dataserver_name.ToString(),
                    task.GetAttribute(RX_task.AttributeKey.Dataserver_Name.ToString()));
                dta.SetAttribute(RX_sendto_dataserver.AttributeKey.Dataserver_ipaddress.ToString(),
                    task.GetAttribute(RX_task.AttributeKey.Dataserver_IPAddress.ToString()));
                blob += dta.ToXml();
            }
            blob += task.WriteEndElement();
            int enumvalue = int.Parse(task.GetAttribute(RX_task.AttributeKey.Taskstate_Id.ToString()));

            ushort kill_oid =
                (ushort)RSMessage.MessageType.RS_MSG_TASK_KILL;

            lastEventCode = sendRequest(kill_oid, blob);
            return lastEventCode;
        }

        /// <summary>
        /// Asks for one task's per-object history, filtered by errorcode sent as decimal text. It
        /// returns the raw reply, or null on a transport or ack failure, and uses no cache.
        /// </summary>
        internal String getTaskObjectHistoryList(
            String task_id,
            int errorcode
            )
        {
            RX_console_task_object_history_list_get getttaskobjecthist =
                new RX_console_task_object_history_list_get();
            getttaskobjecthist.SetAttribute(
                RX_console_task_object_history_list_get.AttributeKey.Task_Id.ToString(),
                task_id);
            getttaskobjecthist.SetAttribute(
                RX_console_task_object_history_list_get.AttributeKey.Error_Code.ToString(),
                errorcode.ToString());
            lastEventCode = sendRequest((ushort)RSMessage.MessageType.RS_MSG_TASK_HISTORY_CONTENT_GET_LIST,
                getttaskobjecthist.ToXml());
            if (lastEventCode != 0)
                return null;

            String strResponse = receiveResponse();
            RX_ack ack_obj = new RX_ack(strResponse);
            if (ack_obj != null)
            {
                if (ack_obj.GetAttribute(RX_ack.AttributeKey.errorcode.ToString()) != null)
                    lastEventCode = int.Parse(ack_obj.GetAttribute(RX_ack.AttributeKey.errorcode.ToString()));
            }
            if (lastEventCode != 0)
            {
                return null;
            }
            return strResponse;
        }

        /// <summary>
        /// Requests one page of task object details: startindex and totalreturns go as decimal
        /// text, so 50 and 25 are sent as "50" and "25". searchterm must not be null, because
        /// searchterm.ToString() runs before sending and would throw NullReferenceException; the
        /// term also goes through FormatXml.
        /// </summary>
        internal string getTaskDetails(string dataset_id,
            string fscontent_id,
            string task_id,
            int startindex,
            int totalreturns,
            string searchterm)
        {
            RX_console_dataset_task_details_get task_details_request
                    = new RX_console_dataset_task_details_get();
            task_details_request.SetAttribute
                (RX_console_dataset_task_details_get
                .AttributeKey.Dataset_Id.ToString(), dataset_id);
            task_details_request.SetAttribute
                (RX_console_dataset_task_details_get
                .AttributeKey.FSContent_Id.ToString(), fscontent_id);
            task_details_request.SetAttribute
                (RX_console_dataset_task_details_get
                .AttributeKey.Task_Id.ToString(), task_id);
            task_details_request.SetAttribute
                (RX_console_dataset_task_details_get
                .AttributeKey.Start_Index.ToString(),
                startindex.ToString());
            task_details_request.SetAttribute
                (RX_console_dataset_task_details_get
                .AttributeKey.Total_Returns.ToString(),
                totalreturns.ToString());
            task_details_request.SetAttribute
                (RX_console_dataset_task_details_get
                .AttributeKey.Search_Term.ToString(),
                RX_base.FormatXml(searchterm.ToString()));

            lastEventCode = sendRequest((ushort)RSMessage.MessageType.RS_MSG_TASK_OBJECT_DETAIL_GET,
            task_details_request.ToXml());
            if (lastEventCode != 0)
                return null;
            String strResponse = receiveResponse();

            RX_ack ack_obj = new RX_ack(strResponse);
            if (ack_obj != null)
            {
                if (ack_obj.GetAttribute(RX_ack.AttributeKey.errorcode.ToString()) != null)
                    lastEventCode = int.Parse(ack_obj.GetAttribute(RX_ack.AttributeKey.errorcode.ToString()));
            }
            if (lastEventCode != 0)
            {
                return null;
            }
            return strResponse;
        }

    }
}
