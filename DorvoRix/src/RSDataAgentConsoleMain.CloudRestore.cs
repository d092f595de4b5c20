/*
 * Builds on-demand restore requests and sends them from the console form to a data agent. Each of
 * the three restore methods fills an OnDemand RX_sched and a Restore RX_task and adds two sched
 * params. One param holds localbackupname as Server_Path, and one holds a RestoreInplace value
 * that differs per method. The method joins these with the data agent, user, agent, agent type,
 * dataset and sfLst into one XML string, sends it under a method-specific message ID, and returns
 * the ack's error code. All three read the form's shared dataagent, dataagent_id,
 * dataagent_hostname and port fields. FillNodeAWS fills a List<RX_sched_fsobject> from the checked
 * nodes of a tree.
 */
namespace DorvoRix {
    #region Using directives

    using System;
    using System.Windows.Forms;
    using System.Collections.Generic;

    using RSWinXml;
    using RSWinUtil;
    using TaldeDor;
    using RSWinConnection;
    using BelriVan;

    using CynoFen;

    #endregion
    public partial class RSDataAgentConsoleMain : Form {

        #region Restore OnDemand DataSet

        /// <summary>
        /// Sends the request as cmd_systray_dataset_restore_from_windowsazure with RestoreInplace
        /// set to Inplace. It returns the integer errorcode from the agent's ack, or
        /// console_fail_to_connect_to_dataagent if connecting, sending, reading or parsing throws.
        /// The caller's sched_id goes into both the sched and the task, and it is not checked
        /// against sfLst entries.
        /// </summary>
        public int RestoreWindowsAzureDataSet(string sched_id, RX_agent agent, RX_dataset dataset, string localbackupname, List<RX_sched_fsobject> sfLst) {
            int ret = 0;
            // A fresh GUID on every call, so two restores of the same dataset with the same
            // sched_id still carry different task ids.
            string taskid = Guid.NewGuid().ToString();
            RX_sched sched = new RX_sched();
            sched.SetAttribute(RX_sched.AttributeKey.P_id.ToString(), sched_id);
            // The schedule is fixed as OnDemand, FullBackup and OverWrite, and the remaining
            // numeric fields below are constant strings, not values read from the dataset or
            // agent.
            sched.SetAttribute(RX_sched.AttributeKey.P_scheduletype_id.ToString(), Convert.ToString((int)RX_sched.ScheduleType.OnDemand));
            // Example: for a dataset named Docs, the name is the localized "On Demand" text, then
            // " - ", then Docs as returned by RX_base.FormatXml.
            sched.SetAttribute(RX_sched.AttributeKey.P_name.ToString(), RSResource.GetText("On Demand") + " - " + RX_base.FormatXml(dataset.P_name));
            sched.SetAttribute(RX_sched.AttributeKey.P_agenttype_id.ToString(), agent.GetAttribute(RX_agent.AttributeKey.P_agenttype_id.ToString()));
            sched.SetAttribute(RX_sched.AttributeKey.P_dataset_id.ToString(), dataset.P_id);
            // The sched agent comes from the dataset's own P_agent_id, while both agent-type
            // attributes come from the agent argument.
            sched.SetAttribute(RX_sched.AttributeKey.P_sched_agent_id.ToString(), dataset.P_agent_id);
            sched.SetAttribute(RX_sched.AttributeKey.P_sched_agenttype_id.ToString(), agent.P_agenttype_id.ToString());
            sched.SetAttribute(RX_sched.AttributeKey.P_backuptype.ToString(), Convert.ToString((int)RX_sched.BackupType.FullBackup));
            sched.SetAttribute(RX_sched.AttributeKey.P_mode_id.ToString(), Convert.ToString((int)RX_sched.Mode.OverWrite));
            sched.SetAttribute(RX_sched.AttributeKey.P_priority.ToString(), "100");
            sched.SetAttribute(RX_sched.AttributeKey.P_bandwidth_id.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_adv_bandwidth.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_from_time.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_to_time.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_enabled.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_active.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_sched_masteragent_id.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_issync.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_description.ToString(), "");

            // Reads the form's dataagent field, so it must be set before this call. The same user
            // id also goes into the task and the RX_users element below.
            sched.SetAttribute(RX_sched.AttributeKey.P_user_id.ToString(), this.dataagent.P_user_id);


            RX_task task = new RX_task();
            task.SetAttribute(RX_task.AttributeKey.P_id.ToString(), taskid);
            task.SetAttribute(RX_task.AttributeKey.P_tasktype_id.ToString(), Convert.ToString((int)RX_task.TaskType.Restore));
            task.SetAttribute(RX_task.AttributeKey.P_status_id.ToString(), Convert.ToString((int)RX_task.Status.Created));
            // The task's agent id is the form's dataagent_id, while its sched_agent_id is the
            // dataset's agent id, so the two can hold different values.
            task.SetAttribute(RX_task.AttributeKey.P_agent_id.ToString(), dataagent_id);
            task.SetAttribute(RX_task.AttributeKey.P_dataset_id.ToString(), dataset.P_id);
            task.SetAttribute(RX_task.AttributeKey.P_sched_agent_id.ToString(), dataset.P_agent_id);
            task.SetAttribute(RX_task.AttributeKey.P_sched_agenttype_id.ToString(), agent.P_agenttype_id.ToString());
            task.SetAttribute(RX_task.AttributeKey.P_sched_id.ToString(), sched_id);
            task.SetAttribute(RX_task.AttributeKey.P_sched_trigger_mode_id.ToString(), Convert.ToString((int)RX_task.TaskTriggerMode.NONE));
            task.SetAttribute(RX_task.AttributeKey.P_sched_backuptype_id.ToString(), Convert.ToString((int)RX_sched.BackupType.FullBackup));
            task.SetAttribute(RX_task.AttributeKey.P_sched_priority.ToString(), "100");
            // Records the same dataagent_hostname and port that the connection below is opened
            // with.
            task.SetAttribute(RX_task.AttributeKey.P_remotehost.ToString(), dataagent_hostname);
            task.SetAttribute(RX_task.AttributeKey.P_remoteport.ToString(), port.ToString());

            task.SetAttribute(RX_task.AttributeKey.P_user_id.ToString(), dataagent.P_user_id);

            //restore
            List<RX_sched_param> params1 = new List<RX_sched_param>();
            RX_sched_param schedparam = new RX_sched_param();
            // The first param passes localbackupname through unchanged as a STRING-typed
            // Server_Path value.
            schedparam.SetAttribute(RX_sched_param.AttributeKey.P_name.ToString(), RX_sched_param.PARAM_NAME.Server_Path.ToString());
            schedparam.SetAttribute(RX_sched_param.AttributeKey.P_paramtype_id.ToString(), Convert.ToString((int)RX_sched_param.PARAM_TYPE.STRING));
            schedparam.SetAttribute(RX_sched_param.AttributeKey.P_value.ToString(), localbackupname);
            params1.Add(schedparam);

            RX_sched_param schedparam1 = new RX_sched_param();
            schedparam1.SetAttribute(RX_sched_param.AttributeKey.P_name.ToString(), RX_sched_param.PARAM_NAME.RestoreInplace.ToString());
            schedparam1.SetAttribute(RX_sched_param.AttributeKey.P_paramtype_id.ToString(), Convert.ToString((int)RX_sched_param.PARAM_TYPE.STRING));
            // Inplace is what sets this method's request apart. The AliYun method sends NonInplace
            // and the FTP method sends FTPServer under the same RestoreInplace name.
            schedparam1.SetAttribute(RX_sched_param.AttributeKey.P_value.ToString(), Convert.ToString((int)RX_sched_param.PARAM_VALUE.Inplace));
            params1.Add(schedparam1);



            //build xml

            string xml = task.WriteStartElement();
            // The string opens with the task's start element, and each ToXml is appended inside it
            // in this order: sched, data agent, user, agent, agent type, dataset, params,
            // file-system objects. The end element is appended last.
            xml += sched.ToXml();
            xml += dataagent.ToXml();

            // The user and agent-type elements are new objects with only P_id set here, copied
            // from the data agent and the agent.
            RX_users user = new RX_users();
            user.P_id = dataagent.P_user_id;
            xml += user.ToXml();

            xml += agent.ToXml();
            RX_agenttype agenttype = new RX_agenttype();
            agenttype.P_id = agent.P_agenttype_id;
            xml += agenttype.ToXml();

            xml += dataset.ToXml();

            for (int i = 0; i < params1.Count; i++) {
                xml += params1[i].ToXml();
            }

            // sfLst is read before the try block, so a null list throws to the caller instead of
            // becoming an error code. An empty list simply adds no file-system elements.
            for (int i = 0; i < sfLst.Count; i++) {
                xml += sfLst[i].ToXml();
            }

            xml += task.WriteEndElement();

            RSConnection connection = null;
            try {
                // One connection carries one request and one reply: the command is sent, then a
                // single command message is read back and parsed as an RX_ack.
                RSConnectionClient conn = new RSConnectionClient();
                connection = conn.connect(dataagent_hostname, port);

                RSCommandMessage cmdMsg = null;
                cmdMsg = new RSCommandMessage(RSMessageID.cmd_systray_dataset_restore_from_windowsazure, xml);
                connection.sendMessage(cmdMsg);
                RSCommandMessage response = connection.readCommandMessage();
                RX_ack ack = new RX_ack(response.getMessage());
                // The ack's errorcode must parse as an int. A missing or non-numeric value throws
                // here and is turned into the catch block's code.
                ret = int.Parse(ack.GetAttribute((RX_ack.AttributeKey.P_errorcode.ToString())));

            } catch (Exception e) {
                string s = e.Message;
                // Every exception in the try block is reported as
                // console_fail_to_connect_to_dataagent, including a failed ack parse after a
                // successful send.
                ret = RSC_errorcode.console_fail_to_connect_to_dataagent;
            } finally {
                // The connection stays null when connect throws, so close runs only on a
                // connection that was opened, on both the success and failure paths.
                if (connection != null)
                    connection.close();
                connection = null;
            }
 
            return ret;
        }

        /// <summary>
        /// Builds the same sched, task and XML as RestoreWindowsAzureDataSet, with three
        /// differences. It sets RestoreInplace to NonInplace, sends
        /// cmd_systray_dataset_restore_from_aliyun, and returns dataagent_fail_to_connect_aliyun
        /// when anything in the exchange throws.
        /// </summary>
        public int RestoreAliYunDataSet(string sched_id, RX_agent agent, RX_dataset dataset, string localbackupname, List<RX_sched_fsobject> sfLst) {
            int ret = 0;
            // A new GUID per call, while sched_id is taken from the caller and shared by the sched
            // and the task.
            string taskid = Guid.NewGuid().ToString();
            RX_sched sched = new RX_sched();
            sched.SetAttribute(RX_sched.AttributeKey.P_id.ToString(), sched_id);
            sched.SetAttribute(RX_sched.AttributeKey.P_scheduletype_id.ToString(), Convert.ToString((int)RX_sched.ScheduleType.OnDemand));
            sched.SetAttribute(RX_sched.AttributeKey.P_name.ToString(), RSResource.GetText("On Demand") + " - " + RX_base.FormatXml(dataset.P_name));
            sched.SetAttribute(RX_sched.AttributeKey.P_agenttype_id.ToString(), agent.GetAttribute(RX_agent.AttributeKey.P_agenttype_id.ToString()));
            sched.SetAttribute(RX_sched.AttributeKey.P_dataset_id.ToString(), dataset.P_id);
            sched.SetAttribute(RX_sched.AttributeKey.P_sched_agent_id.ToString(), dataset.P_agent_id);
            sched.SetAttribute(RX_sched.AttributeKey.P_sched_agenttype_id.ToString(), agent.P_agenttype_id.ToString());
            sched.SetAttribute(RX_sched.AttributeKey.P_backuptype.ToString(), Convert.ToString((int)RX_sched.BackupType.FullBackup));
            sched.SetAttribute(RX_sched.AttributeKey.P_mode_id.ToString(), Convert.ToString((int)RX_sched.Mode.OverWrite));
            sched.SetAttribute(RX_sched.AttributeKey.P_priority.ToString(), "100");
            sched.SetAttribute(RX_sched.AttributeKey.P_bandwidth_id.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_adv_bandwidth.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_from_time.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_to_time.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_enabled.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_active.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_sched_masteragent_id.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_issync.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_description.ToString(), "");

            // Depends on the form's dataagent field, which also supplies the task's user id and
            // the RX_users element.
            sched.SetAttribute(RX_sched.AttributeKey.P_user_id.ToString(), this.dataagent.P_user_id);


            RX_task task = new RX_task();
            task.SetAttribute(RX_task.AttributeKey.P_id.ToString(), taskid);
            task.SetAttribute(RX_task.AttributeKey.P_tasktype_id.ToString(), Convert.ToString((int)RX_task.TaskType.Restore));
            task.SetAttribute(RX_task.AttributeKey.P_status_id.ToString(), Convert.ToString((int)RX_task.Status.Created));
            // The agent id, remote host and remote port come from the form fields dataagent_id,
            // dataagent_hostname and port, as in the Azure method.
            task.SetAttribute(RX_task.AttributeKey.P_agent_id.ToString(), dataagent_id);
            task.SetAttribute(RX_task.AttributeKey.P_dataset_id.ToString(), dataset.P_id);
            task.SetAttribute(RX_task.AttributeKey.P_sched_agent_id.ToString(), dataset.P_agent_id);
            task.SetAttribute(RX_task.AttributeKey.P_sched_agenttype_id.ToString(), agent.P_agenttype_id.ToString());
            task.SetAttribute(RX_task.AttributeKey.P_sched_id.ToString(), sched_id);
            task.SetAttribute(RX_task.AttributeKey.P_sched_trigger_mode_id.ToString(), Convert.ToString((int)RX_task.TaskTriggerMode.NONE));
            task.SetAttribute(RX_task.AttributeKey.P_sched_backuptype_id.ToString(), Convert.ToString((int)RX_sched.BackupType.FullBackup));
            task.SetAttribute(RX_task.AttributeKey.P_sched_priority.ToString(), "100");
            task.SetAttribute(RX_task.AttributeKey.P_remotehost.ToString(), dataagent_hostname);
            task.SetAttribute(RX_task.AttributeKey.P_remoteport.ToString(), port.ToString());

            task.SetAttribute(RX_task.AttributeKey.P_user_id.ToString(), dataagent.P_user_id);

            //restore
            List<RX_sched_param> params1 = new List<RX_sched_param>();
            RX_sched_param schedparam = new RX_sched_param();
            schedparam.SetAttribute(RX_sched_param.AttributeKey.P_name.ToString(), RX_sched_param.PARAM_NAME.Server_Path.ToString());
            schedparam.SetAttribute(RX_sched_param.AttributeKey.P_paramtype_id.ToString(), Convert.ToString((int)RX_sched_param.PARAM_TYPE.STRING));
            schedparam.SetAttribute(RX_sched_param.AttributeKey.P_value.ToString(), localbackupname);
            params1.Add(schedparam);

            RX_sched_param schedparam1 = new RX_sched_param();
            schedparam1.SetAttribute(RX_sched_param.AttributeKey.P_name.ToString(), RX_sched_param.PARAM_NAME.RestoreInplace.ToString());
            schedparam1.SetAttribute(RX_sched_param.AttributeKey.P_paramtype_id.ToString(), Convert.ToString((int)RX_sched_param.PARAM_TYPE.STRING));
            // NonInplace is the only param value that differs from the Azure request body.
            schedparam1.SetAttribute(RX_sched_param.AttributeKey.P_value.ToString(), Convert.ToString((int)RX_sched_param.PARAM_VALUE.NonInplace));
            params1.Add(schedparam1);



            //build xml

            string xml = task.WriteStartElement();
            // The element order is the same as in the other two methods, so the agent receives the
            // same layout and only the message ID and param value differ.
            xml += sched.ToXml();
            xml += dataagent.ToXml();

            RX_users user = new RX_users();
            user.P_id = dataagent.P_user_id;
            xml += user.ToXml();

            xml += agent.ToXml();
            RX_agenttype agenttype = new RX_agenttype();
            agenttype.P_id = agent.P_agenttype_id;
            xml += agenttype.ToXml();

            xml += dataset.ToXml();

            for (int i = 0; i < params1.Count; i++) {
                xml += params1[i].ToXml();
            }

            // A null sfLst throws here, outside the try, and an empty one adds no file-system
            // elements.
            for (int i = 0; i < sfLst.Count; i++) {
                xml += sfLst[i].ToXml();
            }

            xml += task.WriteEndElement();

            RSConnection connection = null;
            try {
                RSConnectionClient conn = new RSConnectionClient();
                connection = conn.connect(dataagent_hostname, port);

                RSCommandMessage cmdMsg = null;
                // Only this message ID tells the agent which restore is requested, and the body
                // layout is the same for all three.
                cmdMsg = new RSCommandMessage(RSMessageID.cmd_systray_dataset_restore_from_aliyun, xml);
                connection.sendMessage(cmdMsg);
                RSCommandMessage response = connection.readCommandMessage();
                RX_ack ack = new RX_ack(response.getMessage());
                // A missing or non-numeric errorcode throws here and falls to the catch below.
                ret = int.Parse(ack.GetAttribute((RX_ack.AttributeKey.P_errorcode.ToString())));

            } catch (Exception e) {
                string s = e.Message;
                // Unlike the other two methods, any failure here, connection or parse, returns
                // dataagent_fail_to_connect_aliyun.
                ret = RSC_errorcode.dataagent_fail_to_connect_aliyun;
            } finally {
                // Close is skipped only when connect itself threw and left the connection null.
                if (connection != null)
                    connection.close();
                connection = null;
            }

            return ret;
        }

        /// <summary>
        /// Sends cmd_systray_dataset_restore_from_ftpserver with RestoreInplace set to FTPServer.
        /// Its task also sets P_cloud_id, and it takes the remote host and port from the dataagent
        /// object instead of the form's hostname and port fields. On any exception it returns
        /// console_fail_to_connect_to_dataagent.
        /// </summary>
        public int RestoreFTPServerDataSet(string sched_id, RX_agent agent, RX_dataset dataset, string localbackupname, List<RX_sched_fsobject> sfLst) {
            int ret = 0;
            // A fresh GUID per call, so each FTP restore request carries a new task id.
            string taskid = Guid.NewGuid().ToString();
            RX_sched sched = new RX_sched();
            sched.SetAttribute(RX_sched.AttributeKey.P_id.ToString(), sched_id);
            sched.SetAttribute(RX_sched.AttributeKey.P_scheduletype_id.ToString(), Convert.ToString((int)RX_sched.ScheduleType.OnDemand));
            sched.SetAttribute(RX_sched.AttributeKey.P_name.ToString(), RSResource.GetText("On Demand") + " - " + RX_base.FormatXml(dataset.P_name));
            sched.SetAttribute(RX_sched.AttributeKey.P_agenttype_id.ToString(), agent.GetAttribute(RX_agent.AttributeKey.P_agenttype_id.ToString()));
            sched.SetAttribute(RX_sched.AttributeKey.P_dataset_id.ToString(), dataset.P_id);
            sched.SetAttribute(RX_sched.AttributeKey.P_sched_agent_id.ToString(), dataset.P_agent_id);
            sched.SetAttribute(RX_sched.AttributeKey.P_sched_agenttype_id.ToString(), agent.P_agenttype_id.ToString());
            sched.SetAttribute(RX_sched.AttributeKey.P_backuptype.ToString(), Convert.ToString((int)RX_sched.BackupType.FullBackup));
            sched.SetAttribute(RX_sched.AttributeKey.P_mode_id.ToString(), Convert.ToString((int)RX_sched.Mode.OverWrite));
            sched.SetAttribute(RX_sched.AttributeKey.P_priority.ToString(), "100");
            sched.SetAttribute(RX_sched.AttributeKey.P_bandwidth_id.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_adv_bandwidth.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_from_time.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_to_time.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_enabled.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_active.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_sched_masteragent_id.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_issync.ToString(), "0");
            sched.SetAttribute(RX_sched.AttributeKey.P_description.ToString(), "");

            // Requires the form's dataagent field to be set, since the user id, cloud id, host and
            // port all come from it.
            sched.SetAttribute(RX_sched.AttributeKey.P_user_id.ToString(), this.dataagent.P_user_id);


            RX_task task = new RX_task();
            task.SetAttribute(RX_task.AttributeKey.P_id.ToString(), taskid);
            task.SetAttribute(RX_task.AttributeKey.P_tasktype_id.ToString(), Convert.ToString((int)RX_task.TaskType.Restore));
            task.SetAttribute(RX_task.AttributeKey.P_status_id.ToString(), Convert.ToString((int)RX_task.Status.Created));
            // Only this method sets the task's cloud id, taken from dataagent.P_cloud_id.
            task.SetAttribute(RX_task.AttributeKey.P_cloud_id.ToString(), dataagent.P_cloud_id);
            task.SetAttribute(RX_task.AttributeKey.P_agent_id.ToString(), dataagent_id);
            task.SetAttribute(RX_task.AttributeKey.P_dataset_id.ToString(), dataset.P_id);
            task.SetAttribute(RX_task.AttributeKey.P_sched_agent_id.ToString(), dataset.P_agent_id);
            task.SetAttribute(RX_task.AttributeKey.P_sched_agenttype_id.ToString(), agent.P_agenttype_id.ToString());
            task.SetAttribute(RX_task.AttributeKey.P_sched_id.ToString(), sched_id);
            task.SetAttribute(RX_task.AttributeKey.P_sched_trigger_mode_id.ToString(), Convert.ToString((int)RX_task.TaskTriggerMode.NONE));
            task.SetAttribute(RX_task.AttributeKey.P_sched_backuptype_id.ToString(), Convert.ToString((int)RX_sched.BackupType.FullBackup));
            task.SetAttribute(RX_task.AttributeKey.P_sched_priority.ToString(), "100");
            // The task records dataagent.P_hostname and P_port, while the connection below is
            // opened with the form's dataagent_hostname and port. The two pairs can therefore
            // differ.
            task.SetAttribute(RX_task.AttributeKey.P_remotehost.ToString(), dataagent.P_hostname);
            task.SetAttribute(RX_task.AttributeKey.P_remoteport.ToString(), dataagent.P_port.ToString());

            task.SetAttribute(RX_task.AttributeKey.P_user_id.ToString(), dataagent.P_user_id);

            //restore
            List<RX_sched_param> params1 = new List<RX_sched_param>();
            RX_sched_param schedparam = new RX_sched_param();
            schedparam.SetAttribute(RX_sched_param.AttributeKey.P_name.ToString(), RX_sched_param.PARAM_NAME.Server_Path.ToString());
            schedparam.SetAttribute(RX_sched_param.AttributeKey.P_paramtype_id.ToString(), Convert.ToString((int)RX_sched_param.PARAM_TYPE.STRING));
            schedparam.SetAttribute(RX_sched_param.AttributeKey.P_value.ToString(), localbackupname);
            params1.Add(schedparam);

            RX_sched_param schedparam1 = new RX_sched_param();
            schedparam1.SetAttribute(RX_sched_param.AttributeKey.P_name.ToString(), RX_sched_param.PARAM_NAME.RestoreInplace.ToString());
            schedparam1.SetAttribute(RX_sched_param.AttributeKey.P_paramtype_id.ToString(), Convert.ToString((int)RX_sched_param.PARAM_TYPE.STRING));
            // FTPServer is the RestoreInplace value for this method, while localbackupname is
            // still sent as Server_Path.
            schedparam1.SetAttribute(RX_sched_param.AttributeKey.P_value.ToString(), Convert.ToString((int)RX_sched_param.PARAM_VALUE.FTPServer));
            params1.Add(schedparam1);



            //build xml

            string xml = task.WriteStartElement();
            xml += sched.ToXml();
            xml += dataagent.ToXml();

            RX_users user = new RX_users();
            user.P_id = dataagent.P_user_id;
            xml += user.ToXml();

            xml += agent.ToXml();
            RX_agenttype agenttype = new RX_agenttype();
            agenttype.P_id = agent.P_agenttype_id;
            xml += agenttype.ToXml();

            xml += dataset.ToXml();

            // Params go before the file-system objects, in the order Server_Path then
            // RestoreInplace.
            for (int i = 0; i < params1.Count; i++) {
                xml += params1[i].ToXml();
            }

            for (int i = 0; i < sfLst.Count; i++) {
                xml += sfLst[i].ToXml();
            }

            xml += task.WriteEndElement();

            RSConnection connection = null;
            try {
                RSConnectionClient conn = new RSConnectionClient();
                // Connects with the form fields, not with the host and port written into the task
                // above.
                connection = conn.connect(dataagent_hostname, port);

                RSCommandMessage cmdMsg = null;
                cmdMsg = new RSCommandMessage(RSMessageID.cmd_systray_dataset_restore_from_ftpserver, xml);
                connection.sendMessage(cmdMsg);
                RSCommandMessage response = connection.readCommandMessage();
                RX_ack ack = new RX_ack(response.getMessage());
                // The ack's errorcode is returned as-is when it parses, and zero is returned only
                // if the agent reports zero.
                ret = int.Parse(ack.GetAttribute((RX_ack.AttributeKey.P_errorcode.ToString())));

            } catch (Exception e) {
                string s = e.Message;
                // Reports connection, send, read and parse failures alike with the same code as
                // the Azure method.
                ret = RSC_errorcode.console_fail_to_connect_to_dataagent;
            } finally {
                if (connection != null)
                    connection.close();
                connection = null;
            }

            return ret;
        }


        #endregion

        #region Dataset Management

        /// <summary>
        /// Walks the children of tn depth-first and adds one RX_sched_fsobject to sfLst for each
        /// checked child, using sched_id and the node's Tag text as the path. The node tn itself is
        /// never tested, and existing entries in sfLst are kept and appended to.
        /// </summary>
        private void FillNodeAWS(string sched_id, TreeNode tn, List<RX_sched_fsobject> sfLst) {
            string tag;
            RX_sched_fsobject sf;
            foreach (TreeNode tnChild in tn.Nodes) {
                // An unchecked node adds nothing itself, but its children are searched, so a
                // checked node deep under unchecked parents is still found.
                if (!tnChild.Checked) {
                    FillNodeAWS(sched_id, tnChild, sfLst);
                } else {
                    // The Tag must be non-null, or ToString throws and the entries added so far
                    // stay in sfLst.
                    tag = tnChild.Tag.ToString();
                    sf = new RX_sched_fsobject();
                    sf.SetAttribute(RX_sched_fsobject.AttributeKey.P_sched_id.ToString(), sched_id);
                    sf.SetAttribute(RX_sched_fsobject.AttributeKey.P_fspath.ToString(), tag);
                    // Children of a checked node are not visited. Example: with A checked over
                    // checked A1, and B unchecked over checked B1, the list gets A and B1 only.
                    sfLst.Add(sf);
                }
            }
        }


        #endregion
    }
}
