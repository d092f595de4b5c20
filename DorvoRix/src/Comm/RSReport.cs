/*
 * Sends console report commands over the request and reply channel inherited from RSBase and turns
 * the replies into results. Each request method fills a message object, sends it with an event
 * code, reads the reply only after a successful send, and lets an ERROR_CODE in the ack overwrite
 * lastEventCode, so callers should read that code right after the call they care about. The
 * getXxxReport methods return the raw reply XML and put its REPORTXML body into lastEventMessage.
 * The scheduleXxxReport methods nest a schedule, parameters and users inside the request and
 * return just the code. GetCompletedDataSets and its four siblings fetch one on-demand dataset
 * report per data agent, cache its XML, delete the temporary server report, and filter the parsed
 * rows by their last completed, suspended, killed and failed times.
 */
using System;
using System.Collections.Generic;

namespace DorvoRix.Comm
{
    /// <summary>
    /// The dataset report cache is the only state declared here. Other results pass through
    /// lastEventCode and lastEventMessage from RSBase, which later calls overwrite.
    /// </summary>
    internal class RSReport : RSBase
    {
        /// <summary>
        /// Per-instance cache from data agent ID to the raw dataset report XML, filled on first use
        /// by the Get*DataSets methods. The methods here only add to it and never refresh it, so
        /// repeated calls for the same agent filter the same snapshot for the life of this object.
        /// Only non-null replies are stored, so a failed fetch is tried again on the next call.
        /// </summary>
        Dictionary<string, string> dataSetProtectionXml = new Dictionary<string, string>();
        public RSReport()
        {

        }

        /// <summary>
        /// Get a report from server.
        /// </summary>
        public RSWinXml.RX_report getReport(string report_id)
        {
            // The request is a bare RX_report with only REPORT_ID set; it goes out with the
            // report-get command.
            RSWinXml.RX_report sreport = new RSWinXml.RX_report();
            sreport.SetAttribute(RSWinXml.RX_report.AttributeKey.REPORT_ID.ToString(), report_id);
            // A non-success send code stops the method before any reply is read; null is returned
            // and the code stays in lastEventCode for the caller.
            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_GET_EXEC, sreport.ToXml());
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }
            // The reply is read only after the send succeeded.
            string receivemsg = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(receivemsg);
            // If the reply carries ERROR_CODE, it replaces the send status, so lastEventCode now
            // holds the server's own result. int.Parse throws FormatException if that attribute is
            // not an integer.
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }
            // This path does not stop on a non-success ERROR_CODE: the reply is parsed as a report
            // and returned anyway. Callers must check lastEventCode to tell a real report from an
            // error reply.
            sreport = new RSWinXml.RX_report(receivemsg);
            return sreport;
        }
        /// <summary>
        /// Returns the datasets of one data agent that have any recorded completion time. The XML
        /// comes from the cache or from a fresh on-demand dataset report. An empty list comes back
        /// when no XML is available, including when the fetch fails. After a cache miss,
        /// lastEventCode reflects the deleteReport call rather than the fetch.
        /// </summary>
        public List<RSWinXml.RX_dataset> GetCompletedDataSets(string DataAgentID)
        {
            List<RSWinXml.RX_dataset> lstdatasets = new List<RSWinXml.RX_dataset>();
            string datasetxmlStr = "";
            // Cache hit: there is no server round trip and lastEventCode keeps whatever value it
            // had before.
            if (dataSetProtectionXml.ContainsKey(DataAgentID))
            {
                datasetxmlStr = dataSetProtectionXml[DataAgentID];
            }
            else
            {
                // Cache miss: build a one-off dataset report request for this agent. The fresh
                // GUID gives the temporary report a unique ID, which deleteReport uses below once
                // the XML is in hand.
                RSWinXml.RX_console_report_dataset_get rxcr = new RSWinXml.RX_console_report_dataset_get();
                rxcr.P_dataagent_id = DataAgentID;
                // Delivery method, output format and report name are fixed values repeated
                // verbatim in all five Get*DataSets methods, so a change to one should be made in
                // all of them.
                rxcr.P_deliverymethod = 1;
                rxcr.P_id = Guid.NewGuid().ToString();
                rxcr.P_outputformat = 2;
                rxcr.P_reportname = "on demand";
                // Returns the full response XML, or null when either the send status or the
                // server's ERROR_CODE is not success.
                datasetxmlStr = getDataSetProtectionReport(rxcr);
                // A null reply is not cached, so the next call for this agent asks the server
                // again.
                if (datasetxmlStr != null)
                    dataSetProtectionXml.Add(DataAgentID, datasetxmlStr);
                // This runs whether or not the fetch succeeded, asking the server to drop the
                // on-demand report by the GUID set above. It overwrites lastEventCode, so the
                // fetch status is no longer visible once this call returns.
                deleteReport(rxcr.P_id);
            }
            // Covers both the initial empty string and a null fetch result; in either case the
            // method returns the empty list.
            if (!string.IsNullOrEmpty(datasetxmlStr))
            {
                // The cached string is parsed into rows on every call; the cache holds text, not
                // parsed rows.
                List<RSWinXml.RX_console_report_dataset> lstdataset = RSWinXml.RX_console_report_dataset.fromXml2List(datasetxmlStr);
                for (int index = 0; index < lstdataset.Count; index++)
                {
                    // Selection rule: any completion time later than DateTime.MinValue counts,
                    // whatever the newer suspend, kill or failure times are. A dataset can
                    // therefore appear here and also in one of the suspended, killed or failed
                    // lists.
                    if (lstdataset[index].P_col_last_completed_time > DateTime.MinValue)
                    {
                        // Each matching row is copied into a new RX_dataset, with the row's status
                        // column going into P_attr. The other four filters repeat this same field
                        // mapping.
                        RSWinXml.RX_dataset rxdataset = new RSWinXml.RX_dataset();
                        rxdataset.P_id = lstdataset[index].P_col_dataset_id;
                        rxdataset.P_name = lstdataset[index].P_col_dataset_name;
                        rxdataset.P_agent_id = lstdataset[index].P_col_agent_id;
                        rxdataset.P_attr = lstdataset[index].P_col_status;
                        rxdataset.P_capability = lstdataset[index].P_col_capability;
                        rxdataset.P_ctime = lstdataset[index].P_col_ctime;
                        rxdataset.P_notes = lstdataset[index].P_col_notes;
                        rxdataset.P_sizeinbytes = lstdataset[index].P_col_sizeinbytes;
                        lstdatasets.Add(rxdataset);
                    }
                }
            }
            return lstdatasets;
        }
        /// <summary>
        /// Uses the same fetch, cache and delete sequence as GetCompletedDataSets and differs only
        /// in the row filter. It keeps datasets whose newest recorded event is a suspension.
        /// </summary>
        public List<RSWinXml.RX_dataset> GetSuspendedDataSets(string DataAgentID)
        {
            List<RSWinXml.RX_dataset> lstdatasets = new List<RSWinXml.RX_dataset>();
            string datasetxmlStr = "";
            if (dataSetProtectionXml.ContainsKey(DataAgentID))
            {
                datasetxmlStr = dataSetProtectionXml[DataAgentID];
            }
            else
            {
                RSWinXml.RX_console_report_dataset_get rxcr = new RSWinXml.RX_console_report_dataset_get();
                rxcr.P_dataagent_id = DataAgentID;
                rxcr.P_deliverymethod = 1;
                rxcr.P_id = Guid.NewGuid().ToString();
                rxcr.P_outputformat = 2;
                rxcr.P_reportname = "on demand";
                datasetxmlStr = getDataSetProtectionReport(rxcr);
                if (datasetxmlStr != null)
                    dataSetProtectionXml.Add(DataAgentID, datasetxmlStr);
                deleteReport(rxcr.P_id);
            }
            if (!string.IsNullOrEmpty(datasetxmlStr))
            {
                List<RSWinXml.RX_console_report_dataset> lstdataset = RSWinXml.RX_console_report_dataset.fromXml2List(datasetxmlStr);
                for (int index = 0; index < lstdataset.Count; index++)
                {
                    // The suspended time must be strictly later than each of the completed, failed
                    // and killed times. Example: suspended at 10:00, completed at 09:00, failed
                    // and killed at DateTime.MinValue gives a match. If completed were also 10:00,
                    // the tie fails the strict comparison and the row is skipped. Because the
                    // comparisons are strict, a row matches at most one of the suspended, killed
                    // and failed filters.
                    if (lstdataset[index].P_col_last_suspened_time > lstdataset[index].P_col_last_completed_time &&
                        lstdataset[index].P_col_last_suspened_time > lstdataset[index].P_col_last_failed_time && lstdataset[index].P_col_last_suspened_time > lstdataset[index].P_col_last_killed_time)
                    {
                        RSWinXml.RX_dataset rxdataset = new RSWinXml.RX_dataset();
                        rxdataset.P_id = lstdataset[index].P_col_dataset_id;
                        rxdataset.P_name = lstdataset[index].P_col_dataset_name;
                        rxdataset.P_agent_id = lstdataset[index].P_col_agent_id;
                        rxdataset.P_attr = lstdataset[index].P_col_status;
                        rxdataset.P_capability = lstdataset[index].P_col_capability;
                        rxdataset.P_ctime = lstdataset[index].P_col_ctime;
                        rxdataset.P_notes = lstdataset[index].P_col_notes;
                        rxdataset.P_sizeinbytes = lstdataset[index].P_col_sizeinbytes;
                        lstdatasets.Add(rxdataset);
                    }
                }
            }
            return lstdatasets;
        }
        /// <summary>
        /// Same pipeline again, keeping datasets whose kill time is the newest of the four recorded
        /// times.
        /// </summary>
        public List<RSWinXml.RX_dataset> GetKilledDataSets(string DataAgentID)
        {
            List<RSWinXml.RX_dataset> lstdatasets = new List<RSWinXml.RX_dataset>();
            string datasetxmlStr = "";
            if (dataSetProtectionXml.ContainsKey(DataAgentID))
            {
                datasetxmlStr = dataSetProtectionXml[DataAgentID];
            }
            else
            {
                RSWinXml.RX_console_report_dataset_get rxcr = new RSWinXml.RX_console_report_dataset_get();
                rxcr.P_dataagent_id = DataAgentID;
                rxcr.P_deliverymethod = 1;
                rxcr.P_id = Guid.NewGuid().ToString();
                rxcr.P_outputformat = 2;
                rxcr.P_reportname = "on demand";
                datasetxmlStr = getDataSetProtectionReport(rxcr);
                if (datasetxmlStr != null)
                    dataSetProtectionXml.Add(DataAgentID, datasetxmlStr);
                deleteReport(rxcr.P_id);
            }
            if (!string.IsNullOrEmpty(datasetxmlStr))
            {
                List<RSWinXml.RX_console_report_dataset> lstdataset = RSWinXml.RX_console_report_dataset.fromXml2List(datasetxmlStr);
                for (int index = 0; index < lstdataset.Count; index++)
                {
                    // The kill time must be strictly newer than the completed, suspended and
                    // failed times. If all four times are equal, for example all
                    // DateTime.MinValue, none of the suspended, killed or failed filters matches,
                    // and the row appears in none of those lists.
                    if (lstdataset[index].P_col_last_killed_time > lstdataset[index].P_col_last_completed_time &&
                        lstdataset[index].P_col_last_killed_time > lstdataset[index].P_col_last_suspened_time && lstdataset[index].P_col_last_killed_time > lstdataset[index].P_col_last_failed_time)
                    {
                        RSWinXml.RX_dataset rxdataset = new RSWinXml.RX_dataset();
                        rxdataset.P_id = lstdataset[index].P_col_dataset_id;
                        rxdataset.P_name = lstdataset[index].P_col_dataset_name;
                        rxdataset.P_agent_id = lstdataset[index].P_col_agent_id;
                        rxdataset.P_attr = lstdataset[index].P_col_status;
                        rxdataset.P_capability = lstdataset[index].P_col_capability;
                        rxdataset.P_ctime = lstdataset[index].P_col_ctime;
                        rxdataset.P_notes = lstdataset[index].P_col_notes;
                        rxdataset.P_sizeinbytes = lstdataset[index].P_col_sizeinbytes;
                        lstdatasets.Add(rxdataset);
                    }
                }
            }
            return lstdatasets;
        }
        /// <summary>
        /// Same pipeline, keeping datasets whose failure time is strictly the newest of the four.
        /// </summary>
        public List<RSWinXml.RX_dataset> GetFailedDataSets(string DataAgentID)
        {
            List<RSWinXml.RX_dataset> lstdatasets = new List<RSWinXml.RX_dataset>();
            string datasetxmlStr = "";
            if (dataSetProtectionXml.ContainsKey(DataAgentID))
            {
                datasetxmlStr = dataSetProtectionXml[DataAgentID];
            }
            else
            {
                RSWinXml.RX_console_report_dataset_get rxcr = new RSWinXml.RX_console_report_dataset_get();
                rxcr.P_dataagent_id = DataAgentID;
                rxcr.P_deliverymethod = 1;
                rxcr.P_id = Guid.NewGuid().ToString();
                rxcr.P_outputformat = 2;
                rxcr.P_reportname = "on demand";
                datasetxmlStr = getDataSetProtectionReport(rxcr);
                if (datasetxmlStr != null)
                    dataSetProtectionXml.Add(DataAgentID, datasetxmlStr);
                deleteReport(rxcr.P_id);
            }
            if (!string.IsNullOrEmpty(datasetxmlStr))
            {
                List<RSWinXml.RX_console_report_dataset> lstdataset = RSWinXml.RX_console_report_dataset.fromXml2List(datasetxmlStr);
                for (int index = 0; index < lstdataset.Count; index++)
                {
                    // Example: failed one hour ago, completed one day ago, with suspended and
                    // killed older still, gives a match. A newer completion in a later report
                    // would drop the row from this list while GetCompletedDataSets keeps it.
                    // Within one instance that only shows up for an agent not yet cached, since
                    // cached XML is reused.
                    if (lstdataset[index].P_col_last_failed_time > lstdataset[index].P_col_last_completed_time &&
                        lstdataset[index].P_col_last_failed_time > lstdataset[index].P_col_last_suspened_time && lstdataset[index].P_col_last_failed_time > lstdataset[index].P_col_last_killed_time)
                    {
                        RSWinXml.RX_dataset rxdataset = new RSWinXml.RX_dataset();
                        rxdataset.P_id = lstdataset[index].P_col_dataset_id;
                        rxdataset.P_name = lstdataset[index].P_col_dataset_name;
                        rxdataset.P_agent_id = lstdataset[index].P_col_agent_id;
                        rxdataset.P_attr = lstdataset[index].P_col_status;
                        rxdataset.P_capability = lstdataset[index].P_col_capability;
                        rxdataset.P_ctime = lstdataset[index].P_col_ctime;
                        rxdataset.P_notes = lstdataset[index].P_col_notes;
                        rxdataset.P_sizeinbytes = lstdataset[index].P_col_sizeinbytes;
                        lstdatasets.Add(rxdataset);
                    }
                }
            }
            return lstdatasets;
        }
        /// <summary>
        /// Returns datasets whose last completion is older than lateInDays days before the current
        /// local time. Unlike the other four filters, it ignores suspend, kill and failure times.
        /// </summary>
        public List<RSWinXml.RX_dataset> GetLateDataSets(string DataAgentID, int lateInDays)
        {
            List<RSWinXml.RX_dataset> lstdatasets = new List<RSWinXml.RX_dataset>();
            string datasetxmlStr = "";
            if (dataSetProtectionXml.ContainsKey(DataAgentID))
            {
                datasetxmlStr = dataSetProtectionXml[DataAgentID];
            }
            else
            {
                RSWinXml.RX_console_report_dataset_get rxcr = new RSWinXml.RX_console_report_dataset_get();
                rxcr.P_dataagent_id = DataAgentID;
                rxcr.P_deliverymethod = 1;
                rxcr.P_id = Guid.NewGuid().ToString();
                rxcr.P_outputformat = 2;
                rxcr.P_reportname = "on demand";
                datasetxmlStr = getDataSetProtectionReport(rxcr);
                if (datasetxmlStr != null)
                    dataSetProtectionXml.Add(DataAgentID, datasetxmlStr);
                deleteReport(rxcr.P_id);
            }
            if (!string.IsNullOrEmpty(datasetxmlStr))
            {
                List<RSWinXml.RX_console_report_dataset> lstdataset = RSWinXml.RX_console_report_dataset.fromXml2List(datasetxmlStr);
                for (int index = 0; index < lstdataset.Count; index++)
                {
                    // The cutoff is DateTime.Now minus lateInDays days, and a row is late when its
                    // completion time is strictly before it. Example: with lateInDays = 3, a
                    // completion 4 days ago matches and one 2 days ago does not. DateTime.MinValue
                    // is before any cutoff, so such rows are always included. lateInDays = 0 puts
                    // the cutoff at now, and a negative value moves it into the future. AddDays
                    // throws ArgumentOutOfRangeException when the result leaves the DateTime
                    // range.
                    if (DateTime.Now.AddDays(-1 * lateInDays) > lstdataset[index].P_col_last_completed_time)
                    {
                        RSWinXml.RX_dataset rxdataset = new RSWinXml.RX_dataset();
                        rxdataset.P_id = lstdataset[index].P_col_dataset_id;
                        rxdataset.P_name = lstdataset[index].P_col_dataset_name;
                        rxdataset.P_agent_id = lstdataset[index].P_col_agent_id;
                        rxdataset.P_attr = lstdataset[index].P_col_status;
                        rxdataset.P_capability = lstdataset[index].P_col_capability;
                        rxdataset.P_ctime = lstdataset[index].P_col_ctime;
                        rxdataset.P_notes = lstdataset[index].P_col_notes;
                        rxdataset.P_sizeinbytes = lstdataset[index].P_col_sizeinbytes;
                        lstdatasets.Add(rxdataset);
                    }
                }
            }
            return lstdatasets;
        }

        /// <summary>
        /// on demand task report
        /// </summary>
        internal string getTaskReport(RSWinXml.RX_console_report_task_get msg)
        {
            // The request is stamped with CONSOLE_ID from RSBase.getConsole() before sending.
            // Every on-demand and scheduled report request here does the same, so a console must
            // be available before any of them is called.
            msg.SetAttribute(RSWinXml.RX_console_report_task_get.AttributeKey.ATTR_CONSOLE_ID.ToString(),
            RSBase.getConsole().GetAttribute(RSWinXml.RX_console.AttributeKey.CONSOLE_ID.ToString()));
            // The scheduled variant, scheduleTaskReport, sends this same event code; only the
            // message body differs.
            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_TASK_GET,
                msg.ToXml());
            // Send failure: null is returned and the send code stays in lastEventCode.
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }
            string responseXml = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(responseXml);
            // An ERROR_CODE in the reply replaces the send status. Without that attribute, the
            // success code from sendRequest stands.
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }

            // This second check catches a server-side error reported in the ack; on failure the
            // caller gets null and reads lastEventCode.
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }

            // On success, the same XML is parsed again as the request type, which exposes the
            // REPORTXML attribute holding the report body.
            RSWinXml.RX_console_report_task_get rxc =
                new RSWinXml.RX_console_report_task_get(responseXml);
            // The report body goes into lastEventMessage while the full response XML is returned.
            // A caller that wants just the report should read lastEventMessage right after this
            // call, before another report request overwrites it.
            lastEventMessage = rxc.GetAttribute(RSWinXml.RX_console_report_task_get.AttributeKey.REPORTXML.ToString());

            return responseXml;
        }
        /// <summary>
        /// Same console stamping, send, ack check and REPORTXML extraction as getTaskReport, using
        /// the task detail message type and event code.
        /// </summary>
        internal string getTaskDetailReport(RSWinXml.RX_console_report_task_detail_get msg)
        {
            msg.SetAttribute(RSWinXml.RX_console_report_task_detail_get.AttributeKey.ATTR_CONSOLE_ID.ToString(),
            RSBase.getConsole().GetAttribute(RSWinXml.RX_console.AttributeKey.CONSOLE_ID.ToString()));
            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_TASK_DETAIL_GET,
                msg.ToXml());
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }
            string responseXml = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(responseXml);
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }

            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }

            RSWinXml.RX_console_report_task_detail_get rxc =
                new RSWinXml.RX_console_report_task_detail_get(responseXml);
            // lastEventMessage is set only on this success path; when either check returns null,
            // it keeps the value from an earlier call.
            lastEventMessage = rxc.GetAttribute(RSWinXml.RX_console_report_task_detail_get.AttributeKey.REPORTXML.ToString());
            return responseXml;
        }


        /// <summary>
        /// open a report
        /// </summary>
        internal string openReport(string report_id)
        {
            RSWinXml.RX_report sreport = new RSWinXml.RX_report();
            sreport.SetAttribute(RSWinXml.RX_report.AttributeKey.REPORT_ID.ToString(), report_id);
            // The report ID is sent with the open command. Like getReport, this returns the raw
            // reply even when the ack carries a non-success ERROR_CODE, so once a reply has been
            // read, lastEventCode is the only error signal.
            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_OPEN, sreport.ToXml());
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }
            string receivemsg = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(receivemsg);
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }
            sreport = new RSWinXml.RX_report(receivemsg);
            // The result is the unparsed reply string, not a report object, and lastEventMessage
            // is not touched.
            return receivemsg;
        }

        /// <summary>
        /// delete a report
        /// </summary>
        internal int deleteReport(string report_id)
        {
            // Returns a status code rather than XML: the send code if sending failed, otherwise
            // the ERROR_CODE from the ack.
            RSWinXml.RX_report sreport = new RSWinXml.RX_report();
            sreport.SetAttribute(RSWinXml.RX_report.AttributeKey.REPORT_ID.ToString(), report_id);
            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_DELETE, sreport.ToXml());
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return lastEventCode;
            }
            string receivemsg = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(receivemsg);
            // ERROR_CODE is parsed here without a presence check, so the reply has to carry an
            // integer ERROR_CODE attribute or int.Parse throws. The Get*DataSets methods call this
            // on every cache miss.
            lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            return lastEventCode;
        }

        /// <summary>
        /// search report list
        /// </summary>
        internal string searchReport(BelriVan.RSC_reporttype reporttype, string user_id, long startTime, long endTime)
        {
            // Requests the stored report records that match a report type, user and time range. It
            // returns the raw response XML, or null on any failure. It sets no console ID and
            // leaves lastEventMessage unchanged.
            RSWinXml.RX_console_report_retrieve msg = new RSWinXml.RX_console_report_retrieve();
            // The report type is sent as its underlying integer value, not its name.
            msg.SetAttribute(RSWinXml.RX_console_report_retrieve.AttributeKey.RETRIEVECLASS.ToString(),
                ((int)reporttype).ToString());
            msg.SetAttribute(RSWinXml.RX_console_report_retrieve.AttributeKey.USER_ID.ToString(),
                user_id);
            // Start and end are sent as plain decimal strings of the given long values. No unit
            // conversion or range check is done here, so a start after the end is passed through
            // unchanged.
            msg.SetAttribute(RSWinXml.RX_console_report_retrieve.AttributeKey.STARTDATE.ToString(),
                startTime.ToString());
            msg.SetAttribute(RSWinXml.RX_console_report_retrieve.AttributeKey.ENDDATE.ToString(),
                endTime.ToString());

            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_RECORD_GET,
                msg.ToXml());
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }
            string responseXml = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(responseXml);
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }

            // Null is returned for a send error and for a server error alike, so null alone does
            // not say which step failed; lastEventCode does.
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }

            return responseXml;
        }
        /// <summary>
        /// Event report counterpart of getTaskReport, with the same console stamping, two-stage
        /// status check and REPORTXML extraction into lastEventMessage.
        /// </summary>
        internal string getEventReport(RSWinXml.RX_console_report_event_get msg)
        {
            msg.SetAttribute(RSWinXml.RX_console_report_event_get.AttributeKey.ATTR_CONSOLE_ID.ToString(),
                RSBase.getConsole().GetAttribute(RSWinXml.RX_console.AttributeKey.CONSOLE_ID.ToString()));
            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_EVENT_GET,
                msg.ToXml());
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }
            string responseXml = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(responseXml);
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }

            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }

            RSWinXml.RX_console_report_event_get rxc =
                new RSWinXml.RX_console_report_event_get(responseXml);
            lastEventMessage = rxc.GetAttribute(RSWinXml.RX_console_report_event_get.AttributeKey.REPORTXML.ToString());
            return responseXml;
        }
        /// <summary>
        /// Storage report variant of the same on-demand pattern; it returns the full response XML
        /// on success and null otherwise.
        /// </summary>
        internal string getStorageReport(RSWinXml.RX_console_report_storage_get msg)
        {
            msg.SetAttribute(RSWinXml.RX_console_report_storage_get.AttributeKey.ATTR_CONSOLE_ID.ToString(),
            RSBase.getConsole().GetAttribute(RSWinXml.RX_console.AttributeKey.CONSOLE_ID.ToString()));
            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_STORAGE_GET,
                msg.ToXml());
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }
            string responseXml = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(responseXml);
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }

            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }

            RSWinXml.RX_console_report_storage_get rxc =
                new RSWinXml.RX_console_report_storage_get(responseXml);
            lastEventMessage = rxc.GetAttribute(RSWinXml.RX_console_report_storage_get.AttributeKey.REPORTXML.ToString());
            return responseXml;
        }
        /// <summary>
        /// Data agent report variant; the message type and event code are the only differences from
        /// getTaskReport.
        /// </summary>
        internal string getDataAgentReport(RSWinXml.RX_console_report_dataagent_get msg)
        {
            msg.SetAttribute(RSWinXml.RX_console_report_dataagent_get.AttributeKey.ATTR_CONSOLE_ID.ToString(),
            RSBase.getConsole().GetAttribute(RSWinXml.RX_console.AttributeKey.CONSOLE_ID.ToString()));
            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_DATAAGENT_GET,
                msg.ToXml());
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }
            string responseXml = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(responseXml);
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }

            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }

            RSWinXml.RX_console_report_dataagent_get rxc =
                new RSWinXml.RX_console_report_dataagent_get(responseXml);
            lastEventMessage = rxc.GetAttribute(RSWinXml.RX_console_report_dataagent_get.AttributeKey.REPORTXML.ToString());
            return responseXml;
        }
        /// <summary>
        /// Dataset report variant, and the one the Get*DataSets methods call to fill the cache. The
        /// cache stores the whole response XML returned here, not lastEventMessage, and
        /// fromXml2List parses it into rows.
        /// </summary>
        public string getDataSetProtectionReport(RSWinXml.RX_console_report_dataset_get msg)
        {
            msg.SetAttribute(RSWinXml.RX_console_report_dataset_get.AttributeKey.ATTR_CONSOLE_ID.ToString(),
            RSBase.getConsole().GetAttribute(RSWinXml.RX_console.AttributeKey.CONSOLE_ID.ToString()));
            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_DATASET_GET,
                msg.ToXml());
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }
            string responseXml = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(responseXml);
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }

            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }

            RSWinXml.RX_console_report_dataset_get rxc =
                new RSWinXml.RX_console_report_dataset_get(responseXml);
            lastEventMessage = rxc.GetAttribute(RSWinXml.RX_console_report_dataset_get.AttributeKey.REPORTXML.ToString());
            return responseXml;
        }
        /// <summary>
        /// Data server report variant of the on-demand pattern, with the same null-on-failure
        /// contract.
        /// </summary>
        internal string getDataServerReport(RSWinXml.RX_console_report_dataserver_get msg)
        {
            msg.SetAttribute(RSWinXml.RX_console_report_dataserver_get.AttributeKey.ATTR_CONSOLE_ID.ToString(),
            RSBase.getConsole().GetAttribute(RSWinXml.RX_console.AttributeKey.CONSOLE_ID.ToString()));
            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_DATASERVER_GET,
                msg.ToXml());
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }
            string responseXml = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(responseXml);
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }

            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }

            RSWinXml.RX_console_report_dataserver_get rxc =
                new RSWinXml.RX_console_report_dataserver_get(responseXml);
            lastEventMessage = rxc.GetAttribute(RSWinXml.RX_console_report_dataserver_get.AttributeKey.REPORTXML.ToString());
            return responseXml;
        }
        /// <summary>
        /// User report variant of the on-demand pattern.
        /// </summary>
        internal string getUserReport(RSWinXml.RX_console_report_user_get msg)
        {
            msg.SetAttribute(RSWinXml.RX_console_report_user_get.AttributeKey.ATTR_CONSOLE_ID.ToString(),

            RSBase.getConsole().GetAttribute(RSWinXml.RX_console.AttributeKey.CONSOLE_ID.ToString()));
            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_USER_GET,
                msg.ToXml());
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }
            string responseXml = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(responseXml);
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }

            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }

            RSWinXml.RX_console_report_user_get rxc =
                new RSWinXml.RX_console_report_user_get(responseXml);
            lastEventMessage = rxc.GetAttribute(RSWinXml.RX_console_report_user_get.AttributeKey.REPORTXML.ToString());
            return responseXml;
        }
        /// <summary>
        /// User activity report variant, and the last of the on-demand methods.
        /// </summary>
        internal string getUserActivityReport(RSWinXml.RX_console_report_user_activity_get msg)
        {
            msg.SetAttribute(RSWinXml.RX_console_report_user_activity_get.AttributeKey.ATTR_CONSOLE_ID.ToString(),
            RSBase.getConsole().GetAttribute(RSWinXml.RX_console.AttributeKey.CONSOLE_ID.ToString()));
            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_USER_ACTIVITY_GET,
                msg.ToXml());
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }
            string responseXml = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(responseXml);
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }

            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return null;
            }

            RSWinXml.RX_console_report_user_activity_get rxc =
                new RSWinXml.RX_console_report_user_activity_get(responseXml);
            lastEventMessage = rxc.GetAttribute(RSWinXml.RX_console_report_user_activity_get.AttributeKey.REPORTXML.ToString());
            return responseXml;
        }


        /// <summary>
        /// Sends a task report request together with an optional schedule, schedule parameters and
        /// recipient users, and returns only the status code. The extra elements are written
        /// between the message's own start and end elements, so they arrive nested inside the
        /// request element.
        /// </summary>
        internal int scheduleTaskReport(RSWinXml.RX_console_report_task_get msg,
            RSWinXml.RX_sched sched,
            List<RSWinXml.RX_sched_param> lst_params,
            List<RSWinXml.RX_users> lst_users)
        {
            // The console ID is set on msg before WriteStartElement produces the opening element
            // from it.
            msg.SetAttribute(RSWinXml.RX_console_report_task_get.AttributeKey.ATTR_CONSOLE_ID.ToString(),
            RSBase.getConsole().GetAttribute(RSWinXml.RX_console.AttributeKey.CONSOLE_ID.ToString()));
            // The body is built by string concatenation in a fixed order: start element, schedule,
            // parameters, users, end element. Appending anything after WriteEndElement would place
            // it outside the request element.
            string xmlData = msg.WriteStartElement();
            // Each optional part is skipped when null, and an empty list adds nothing. A call with
            // none of them sends only the bare message element.
            if (sched != null)
            {
                xmlData += sched.ToXml();
            }
            if (lst_params != null)
            {
                foreach (RSWinXml.RX_sched_param param in lst_params)
                {
                    xmlData += param.ToXml();
                }
            }

            if (lst_users != null)
            {
                foreach (RSWinXml.RX_users user in lst_users)
                {
                    xmlData += user.ToXml();
                }
            }
            xmlData += msg.WriteEndElement();

            // Uses the same event code as getTaskReport; the nested schedule elements in the body
            // are what set this request apart.
            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_TASK_GET,
                xmlData);
            // A send failure returns the send code at once, and no reply is read.
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return lastEventCode;
            }
            string receivemsg = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(receivemsg);
            // The result is the ack's ERROR_CODE when present, otherwise the successful send code.
            // No response body is parsed or kept, and lastEventMessage is not changed.
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }
            return lastEventCode;
        }
        /// <summary>
        /// Task detail variant of scheduleTaskReport, with the same element order and status
        /// handling.
        /// </summary>
        internal int scheduleTaskDetailReport(RSWinXml.RX_console_report_task_detail_get msg,
            RSWinXml.RX_sched sched,
            List<RSWinXml.RX_sched_param> lst_params,
            List<RSWinXml.RX_users> lst_users)
        {
            msg.SetAttribute(RSWinXml.RX_console_report_task_detail_get.AttributeKey.ATTR_CONSOLE_ID.ToString(),
            RSBase.getConsole().GetAttribute(RSWinXml.RX_console.AttributeKey.CONSOLE_ID.ToString()));
            string xmlData = msg.WriteStartElement();
            if (sched != null)
            {
                xmlData += sched.ToXml();
            }
            if (lst_params != null)
            {
                foreach (RSWinXml.RX_sched_param param in lst_params)
                {
                    xmlData += param.ToXml();
                }
            }

            if (lst_users != null)
            {
                foreach (RSWinXml.RX_users user in lst_users)
                {
                    xmlData += user.ToXml();
                }
            }
            xmlData += msg.WriteEndElement();

            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_TASK_DETAIL_GET,
                xmlData);
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return lastEventCode;
            }
            string receivemsg = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(receivemsg);
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }
            return lastEventCode;
        }
        /// <summary>
        /// Event report variant of the scheduling pattern, sent with the event report command.
        /// </summary>
        internal int scheduleEventReport(RSWinXml.RX_console_report_event_get msg,
            RSWinXml.RX_sched sched, List<RSWinXml.RX_sched_param> lst_params,
                    List<RSWinXml.RX_users> lst_users)
        {
            msg.SetAttribute(RSWinXml.RX_console_report_event_get.AttributeKey.ATTR_CONSOLE_ID.ToString(),
            RSBase.getConsole().GetAttribute(RSWinXml.RX_console.AttributeKey.CONSOLE_ID.ToString()));
            string xmlData = msg.WriteStartElement();
            if (sched != null)
            {
                xmlData += sched.ToXml();
            }
            if (lst_params != null)
            {
                foreach (RSWinXml.RX_sched_param param in lst_params)
                {
                    xmlData += param.ToXml();
                }
            }

            if (lst_users != null)
            {
                foreach (RSWinXml.RX_users user in lst_users)
                {
                    xmlData += user.ToXml();
                }
            }
            xmlData += msg.WriteEndElement();
            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_EVENT_GET, xmlData);
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return lastEventCode;
            }
            string receivemsg = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(receivemsg);
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }
            return lastEventCode;
        }
        /// <summary>
        /// Storage report variant of the scheduling pattern.
        /// </summary>
        internal int scheduleStorageReport(RSWinXml.RX_console_report_storage_get msg,
            RSWinXml.RX_sched sched,
            List<RSWinXml.RX_sched_param> lst_params,
            List<RSWinXml.RX_users> lst_users)
        {
            // The console ID is stamped and the start element produced on the same line. xmlData
            // still begins with the start element before the schedule and lists are appended.
            msg.SetAttribute(RSWinXml.RX_console_report_storage_get.AttributeKey.ATTR_CONSOLE_ID.ToString(),
            RSBase.getConsole().GetAttribute(RSWinXml.RX_console.AttributeKey.CONSOLE_ID.ToString()));            string xmlData = msg.WriteStartElement();
            if (sched != null)
            {
                xmlData += sched.ToXml();
            }
            if (lst_params != null)
            {
                foreach (RSWinXml.RX_sched_param param in lst_params)
                {
                    xmlData += param.ToXml();
                }
            }

            if (lst_users != null)
            {
                foreach (RSWinXml.RX_users user in lst_users)
                {
                    xmlData += user.ToXml();
                }
            }
            xmlData += msg.WriteEndElement();

            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_STORAGE_GET, xmlData);
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return lastEventCode;
            }
            string receivemsg = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(receivemsg);
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }
            return lastEventCode;
        }
        /// <summary>
        /// Data agent variant of the scheduling pattern.
        /// </summary>
        internal int scheduleDataAgentReport(RSWinXml.RX_console_report_dataagent_get msg,
            RSWinXml.RX_sched sched,
            List<RSWinXml.RX_sched_param> lst_params,
            List<RSWinXml.RX_users> lst_users)
        {
            msg.SetAttribute(RSWinXml.RX_console_report_dataagent_get.AttributeKey.ATTR_CONSOLE_ID.ToString(),
            RSBase.getConsole().GetAttribute(RSWinXml.RX_console.AttributeKey.CONSOLE_ID.ToString()));
            string xmlData = msg.WriteStartElement();
            if (sched != null)
            {
                xmlData += sched.ToXml();
            }
            if (lst_params != null)
            {
                foreach (RSWinXml.RX_sched_param param in lst_params)
                {
                    xmlData += param.ToXml();
                }
            }

            if (lst_users != null)
            {
                foreach (RSWinXml.RX_users user in lst_users)
                {
                    xmlData += user.ToXml();
                }
            }
            xmlData += msg.WriteEndElement();

            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_DATAAGENT_GET, xmlData);
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return lastEventCode;
            }
            string receivemsg = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(receivemsg);
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }
            return lastEventCode;
        }
        /// <summary>
        /// Dataset variant of the scheduling pattern. Unlike GetCompletedDataSets and its siblings,
        /// it neither reads nor fills the dataset cache.
        /// </summary>
        internal int scheduleDataSetReport(RSWinXml.RX_console_report_dataset_get msg,
            RSWinXml.RX_sched sched,
            List<RSWinXml.RX_sched_param> lst_params,
            List<RSWinXml.RX_users> lst_users)
        {
            msg.SetAttribute(RSWinXml.RX_console_report_dataset_get.AttributeKey.ATTR_CONSOLE_ID.ToString(),
            RSBase.getConsole().GetAttribute(RSWinXml.RX_console.AttributeKey.CONSOLE_ID.ToString()));
            string xmlData = msg.WriteStartElement();
            if (sched != null)
            {
                xmlData += sched.ToXml();
            }
            if (lst_params != null)
            {
                foreach (RSWinXml.RX_sched_param param in lst_params)
                {
                    xmlData += param.ToXml();
                }
            }

            if (lst_users != null)
            {
                foreach (RSWinXml.RX_users user in lst_users)
                {
                    xmlData += user.ToXml();
                }
            }
            xmlData += msg.WriteEndElement();

            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_DATASET_GET, xmlData);
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return lastEventCode;
            }
            string receivemsg = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(receivemsg);
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }
            return lastEventCode;
        }
        /// <summary>
        /// Data server variant of the scheduling pattern.
        /// </summary>
        internal int scheduleDataServerReport(RSWinXml.RX_console_report_dataserver_get msg,
            RSWinXml.RX_sched sched,
            List<RSWinXml.RX_sched_param> lst_params,
            List<RSWinXml.RX_users> lst_users)
        {
            msg.SetAttribute(RSWinXml.RX_console_report_dataserver_get.AttributeKey.ATTR_CONSOLE_ID.ToString(),
            RSBase.getConsole().GetAttribute(RSWinXml.RX_console.AttributeKey.CONSOLE_ID.ToString()));
            string xmlData = msg.WriteStartElement();
            if (sched != null)
            {
                xmlData += sched.ToXml();
            }
            if (lst_params != null)
            {
                foreach (RSWinXml.RX_sched_param param in lst_params)
                {
                    xmlData += param.ToXml();
                }
            }

            if (lst_users != null)
            {
                foreach (RSWinXml.RX_users user in lst_users)
                {
                    xmlData += user.ToXml();
                }
            }
            xmlData += msg.WriteEndElement();

            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_DATASERVER_GET, xmlData);
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return lastEventCode;
            }
            string receivemsg = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(receivemsg);
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }
            return lastEventCode;
        }
        /// <summary>
        /// User report variant of the scheduling pattern.
        /// </summary>
        internal int scheduleUserReport(RSWinXml.RX_console_report_user_get msg,
            RSWinXml.RX_sched sched,
            List<RSWinXml.RX_sched_param> lst_params,
            List<RSWinXml.RX_users> lst_users)
        {
            msg.SetAttribute(RSWinXml.RX_console_report_user_get.AttributeKey.ATTR_CONSOLE_ID.ToString(),
            RSBase.getConsole().GetAttribute(RSWinXml.RX_console.AttributeKey.CONSOLE_ID.ToString()));
            string xmlData = msg.WriteStartElement();
            if (sched != null)
            {
                xmlData += sched.ToXml();
            }
            if (lst_params != null)
            {
                foreach (RSWinXml.RX_sched_param param in lst_params)
                {
                    xmlData += param.ToXml();
                }
            }

            if (lst_users != null)
            {
                foreach (RSWinXml.RX_users user in lst_users)
                {
                    xmlData += user.ToXml();
                }
            }
            xmlData += msg.WriteEndElement();

            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_USER_GET, xmlData);
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return lastEventCode;
            }
            string receivemsg = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(receivemsg);
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }
            return lastEventCode;
        }
        /// <summary>
        /// User activity variant, and the last of the scheduling methods.
        /// </summary>
        internal int scheduleUserActivityReport(RSWinXml.RX_console_report_user_activity_get msg,
            RSWinXml.RX_sched sched,
            List<RSWinXml.RX_sched_param> lst_params,
            List<RSWinXml.RX_users> lst_users)
        {
            msg.SetAttribute(RSWinXml.RX_console_report_user_activity_get.AttributeKey.ATTR_CONSOLE_ID.ToString(),
            RSBase.getConsole().GetAttribute(RSWinXml.RX_console.AttributeKey.CONSOLE_ID.ToString()));
            string xmlData = msg.WriteStartElement();
            if (sched != null)
            {
                xmlData += sched.ToXml();
            }
            if (lst_params != null)
            {
                foreach (RSWinXml.RX_sched_param param in lst_params)
                {
                    xmlData += param.ToXml();
                }
            }

            if (lst_users != null)
            {
                foreach (RSWinXml.RX_users user in lst_users)
                {
                    xmlData += user.ToXml();
                }
            }
            xmlData += msg.WriteEndElement();

            // As in every schedule method, the returned code is the send status or the ack's
            // ERROR_CODE; the caller gets no report content back.
            lastEventCode = sendRequest(RSWinXml.RX_event.EventCode.CMD_CONSOLE_REPORT_USER_ACTIVITY_GET, xmlData);
            if (lastEventCode != BelriVan.RSC_errorcode.success)
            {
                return lastEventCode;
            }
            string receivemsg = receiveResponse();
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(receivemsg);
            if (ack != null && ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()) != null)
            {
                lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.ERROR_CODE.ToString()));
            }
            return lastEventCode;
        }

        internal int generateTaskDetailReport(int outputformat, string datafile, string reportfile)
        {
            switch (outputformat)
            {
                case (int)BelriVan.RSC_reportoutputformat.RSC_REP_PDF:
                    break;
            }
            return lastEventCode;
        }
        internal int generateTaskReport(int outputformat, string datafile, string reportfile)
        {
            switch (outputformat)
            {
                case (int)BelriVan.RSC_reportoutputformat.RSC_REP_PDF:
                    break;
            }
            return lastEventCode;
        }
        internal int generateEventReport(int outputformat, string datafile, string reportfile)
        {
            switch (outputformat)
            {
                case (int)BelriVan.RSC_reportoutputformat.RSC_REP_PDF:
                    break;
            }
            return lastEventCode;
        }

    }
}
