/*
 * Builds an on-demand restore request as one XML string and sends it to a data agent, returning
 * the agent's acknowledgement code. RestoreDataSet adds parameters that depend on the agent type
 * and on form controls such as the folder and VHD options, the backup combo box and the content
 * tree. RestoreAmazonS3DataSet builds the same schedule and task but adds only fixed parameters.
 * Both concatenate in one order (task start, schedule, data agent, user, agent, agent type,
 * dataset, any content records, schedule parameters, file system objects, task end), open a
 * connection to dataagent_hostname and port, send once and read one ack.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BelriVan;
using CynoFen;
using RSWinConnection;
using TaldeDor;
using RSWinUtil;
using RSWinXml;
using Microsoft.Win32;
using System.Runtime.InteropServices;


namespace DorvoRix
{
    public partial class RSDataAgentConsoleMain : Form
    {
        /// <summary>
        /// Returns the parsed ack code, 3055 when a matched SQL Server content has no file records,
        /// or console_fail_to_connect_to_dataagent when anything inside the send block throws.
        /// </summary>
        public Int32 RestoreDataSet(string sched_id, RX_agent agent, RX_dataset dataset, string localbackupname, List<RX_sched_fsobject> sfLst)
        {
            int ret = 0;
            // The task gets a new GUID on every call, while the schedule id comes from the caller
            // and links the two records.
            string uuid = Guid.NewGuid().ToString();
            // Start Build schedule
            RX_sched sched = new RX_sched();
            sched.SetAttribute("id", sched_id);
            sched.SetAttribute("sched_type", Convert.ToString(7));
            // The schedule name is the localized "On Demand" text, then " - ", then the dataset
            // name passed through FormatXml. Every attribute below the ids is a fixed literal.
            sched.SetAttribute("name", RSResource.GetText("On Demand") + " - " + RX_dataset.FormatXml(dataset.P_name));
            sched.SetAttribute("name_scheme", agent.GetAttribute("hostname"));
            sched.SetAttribute("dataset_id", dataset.P_id);
            sched.SetAttribute("serial", dataset.P_agent_id);
            sched.SetAttribute("agenttype", agent.P_agenttype_id.ToString());
            sched.SetAttribute("schedule_enabled", Convert.ToString(4));
            sched.SetAttribute("deletefailed", Convert.ToString(2));
            sched.SetAttribute("autodiscovery", "100");
            sched.SetAttribute("since_snapshot_count", "0");
            sched.SetAttribute("retention_enabled", "0");
            sched.SetAttribute("copy_source_enabled", "0");
            sched.SetAttribute("copy_source_mode", "0");
            sched.SetAttribute("copy_source_count", "0");
            sched.SetAttribute("copy_target_enabled", "0");
            sched.SetAttribute("copy_target_mode", "0");
            sched.SetAttribute("copy_target_count", "0");
            sched.SetAttribute("command_remote", "");
            // Both the schedule and the task take user_id from the form's dataagent object rather
            // than from the agent or dataset arguments.
            sched.SetAttribute("user_id", dataagent.P_user_id);
            // End Build schedule

            // Start Build task
            RX_task t = new RX_task();
            // The task repeats the schedule's dataset_id, serial, agenttype and sched_id values,
            // which ties it to the schedule built above.
            t.SetAttribute("id", uuid);
            t.SetAttribute("command", Convert.ToString(4));
            t.SetAttribute("start_datetime", Convert.ToString(0));
            t.SetAttribute("dataagent_id", dataagent_id);
            t.SetAttribute("dataset_id", dataset.P_id);
            t.SetAttribute("serial", dataset.P_agent_id);
            t.SetAttribute("agenttype", agent.P_agenttype_id.ToString());
            t.SetAttribute("sched_id", sched_id);
            t.SetAttribute("taskstatus", Convert.ToString(2));
            t.SetAttribute("phase", Convert.ToString(0));
            t.SetAttribute("percent_completed", "100");
            // dataagent_ipaddress gets the hostname field, the same value used later to open the
            // connection.
            t.SetAttribute("dataagent_ipaddress", dataagent_hostname);
            t.SetAttribute("dataagent_port", port.ToString());
            t.SetAttribute("user_id", dataagent.P_user_id);
            // End Build task

            List<RX_sched_param> schedparams = new List<RX_sched_param>();
            // A restore target is added only when the folder option is checked. Bare metal, file
            // system and Exchange agents use the restore_to name, MSSQL and MySQL use
            // restore_to_folder, and any other type gets no target.
            if (rbfolder.Checked == true)
            {
                if (RSC_agenttype.IsBareMetal(agent.P_agenttype_id) || RSC_agenttype.IsFileSystem(agent.P_agenttype_id) || RSC_agenttype.IsExchange(agent.P_agenttype_id))
                {
                    RX_sched_param sp = new RX_sched_param();
                    sp.SetAttribute("name", RX_sched_param.PARAM_NAME.restore_to.ToString());

                    sp.SetAttribute("type", Convert.ToString(2));
                    sp.SetAttribute("value", RX_sched.FormatXml(txrestoretolocalfolder.Text));

                    schedparams.Add(sp);
                }
                else if (RSC_agenttype.IsMSSQLBackup(agent.P_agenttype_id) || RSC_agenttype.IsMYSQLBackup(agent.P_agenttype_id))
                {
                    RX_sched_param sp = new RX_sched_param();
                    sp.SetAttribute("name", RX_sched_param.PARAM_NAME.restore_to_folder.ToString());

                    sp.SetAttribute("type", Convert.ToString(2));
                    sp.SetAttribute("value", RX_sched.FormatXml(txrestoretolocalfolder.Text));

                    schedparams.Add(sp);
                }
            }          
            // restore_source is always added after any target parameter. Its value is
            // localbackupname as passed, without the FormatXml call used on the folder text.
            RX_sched_param sp_restore_source = new RX_sched_param();
            sp_restore_source.SetAttribute("name", RX_sched_param.PARAM_NAME.restore_source.ToString());
            sp_restore_source.SetAttribute("type", Convert.ToString(2));
            sp_restore_source.SetAttribute("value", localbackupname);
            schedparams.Add(sp_restore_source);


            string sched_taskCurrent_;
            // The request is plain string concatenation. Every piece appended before
            // WriteEndElement at the end lands inside the task element, so the append order here
            // is the order the agent reads.
            sched_taskCurrent_ = t.WriteStartElement();
            sched_taskCurrent_ += sched.ToXml();

            // Start Filling
            sched_taskCurrent_ += dataagent.ToXml();

            // Fresh user and agent type objects get only their id set before serialization.
            RX_users u = new RX_users();
            u.P_id = dataagent.P_user_id;
            sched_taskCurrent_ += u.ToXml();

            sched_taskCurrent_ += agent.ToXml();

            RX_agenttype at = new RX_agenttype();
            at.P_id = agent.P_agenttype_id;
            sched_taskCurrent_ += at.ToXml();

            sched_taskCurrent_ += dataset.ToXml();

            // For MSSQL and MySQL, the chosen backup's content record is found from the first
            // checked node in the tree and appended. For MSSQL, its files and a file-mapping
            // parameter for each are appended too.
            if (RSC_agenttype.IsMSSQLBackup(agent.P_agenttype_id) || RSC_agenttype.IsMYSQLBackup(agent.P_agenttype_id))
            {
                string backupguid = dataset.P_id;
                // The combo index is one ahead of the list. For example, selected index 2 reads
                // lst_localbackups[1].
                string localbk_restore = lst_localbackups[cblocalbackups.SelectedIndex - 1];

                // With originallocalbackupfolder "D:\bk", dataset id "abc" and backup "b1",
                // backupfolder becomes "D:\bk\abc\b1".
                string backupfolder = originallocalbackupfolder + @"\" + backupguid + @"\" + localbk_restore;

                if (null != lst_dbcontents)
                {
                    // Only the first checked child of the tree's first root node is used. Any
                    // later checked siblings are ignored.
                    TreeNode rootnd = null;
                    foreach (TreeNode nd in tv.Nodes[0].Nodes)
                    {
                        if (nd.Checked)
                        {
                            rootnd = nd;
                            break;
                        }
                    }            

                    // The node Tag holds a path. Removing the backup folder prefix and keeping the
                    // first segment gives the content id: "D:\bk\abc\b1\db7\data" becomes
                    // "db7\data", then "db7". A backslash at position 0 does not count because of
                    // the > 0 test.
                    string source_folder = rootnd.Tag.ToString();
                    string dbcontent_id = source_folder.Replace(backupfolder + @"\", "");
                    if (dbcontent_id.IndexOf('\\') > 0)
                    {
                        dbcontent_id = dbcontent_id.Substring(0, dbcontent_id.IndexOf('\\'));
                    }

                    for (int i = 0; i < lst_dbcontents.Count; i++)
                    {
                        // Ids are compared case-insensitively through ToUpper. Every matching
                        // entry is appended, not only the first.
                        if (lst_dbcontents[i].P_id.ToUpper().Equals(dbcontent_id.ToUpper()))
                        {
                            sched_taskCurrent_ += lst_dbcontents[i].ToXml();

                            if (RSC_agenttype.IsMSSQLBackup(agent.P_agenttype_id))
                            {
                                if ((null != lst_dbcontent_files) && (lst_dbcontent_files.Count > 0))
                                {
                                    string logical_dbname = lst_dbcontents[i].P_dbname;
                                    // Restored files are named with the database name, unless the
                                    // folder option is checked. In that case the typed folder text
                                    // is used instead.
                                    if (rbfolder.Checked == true)
                                    {
                                        logical_dbname = txrestoretolocalfolder.Text;
                                    }

                                    for (int j = 0; j < lst_dbcontent_files.Count; j++)
                                    {
                                        // Each file record of the matched content is appended and
                                        // gets its own restore_map_file parameter.
                                        if (lst_dbcontent_files[j].P_dbcontent_id.ToUpper().Equals(dbcontent_id.ToUpper()))
                                        {
                                            sched_taskCurrent_ += lst_dbcontent_files[j].ToXml();
                                            RX_sched_param restore_filename = new RX_sched_param();
                                            restore_filename.P_sched_id = sched_id;
                                            restore_filename.P_name = RX_sched_param.PARAM_NAME.restore_map_file.ToString();

                                            // The value is "logical
                                            // name|directory\newname_filename". With P_name
                                            // "DB_log", P_filename "C:\data\db.ldf" and
                                            // logical_dbname "new", it is
                                            // "DB_log|C:\data\new_db.ldf".
                                            restore_filename.P_value = lst_dbcontent_files[j].P_name + @"|" + lst_dbcontent_files[j].P_filename.Substring(0, lst_dbcontent_files[j].P_filename.LastIndexOf('\\')) + @"\" + logical_dbname + @"_" + lst_dbcontent_files[j].P_filename.Substring(1 + lst_dbcontent_files[j].P_filename.LastIndexOf("\\"));

                                            // These parameters are set through properties rather
                                            // than SetAttribute. They are added to schedparams, so
                                            // they are serialized later in the parameter loop,
                                            // after all content records.
                                            restore_filename.P_type = 2;
                                            schedparams.Add(restore_filename);

                                        }

                                    }

                                } // check lst_dbcontent_files

                                else
                                {
                                    // This return happens before any connection is made, so
                                    // nothing is sent to the agent.
                                    return 3055;    // Missing file content from backup file while in restoring process.
                                }
                            }   // SQL Server New Instance mode with dbcontents and Restore files
                        } // dbcontent_id with List
                    } // End smaller loop for List
                } // End NULL dbcontents
            }
            else if (RSC_agenttype.IsBareMetal(agent.P_agenttype_id))
            {
                // For bare metal, a VHD target needs the option checked and enabled and a
                // non-empty path. It adds a restore_to parameter holding the VHD path and a
                // restore_vhd parameter with a fixed value.
                if (rbvhd.Checked == true && rbvhd.Enabled == true && !string.IsNullOrEmpty(txvhd.Text))
                {
                    RX_sched_param sp = new RX_sched_param();
                    sp.SetAttribute("name", RX_sched_param.PARAM_NAME.restore_to.ToString());

                    sp.SetAttribute("type", Convert.ToString(2));
                    sp.SetAttribute("value", RX_sched.FormatXml(txvhd.Text));

                    schedparams.Add(sp);

                    RX_sched_param sp2 = new RX_sched_param();
                    sp2.SetAttribute("name", RX_sched_param.PARAM_NAME.restore_vhd.ToString());

                    sp2.SetAttribute("type", Convert.ToString(2));
                    sp2.SetAttribute("value", Convert.ToString(2));

                    schedparams.Add(sp2);
                }
            }
            else if (RSC_agenttype.IsExchange(agent.P_agenttype_id))
            {
                // Exchange uses the same backup folder and checked-node lookup as the SQL branch.
                // It appends every matching Exchange content record but adds no parameters.
                string backupguid = dataset.P_id;
                string localbk_restore = lst_localbackups[cblocalbackups.SelectedIndex - 1];

                string backupfolder = originallocalbackupfolder + @"\" + backupguid + @"\" + localbk_restore;

                if (null != lst_excontents)
                {
                    TreeNode rootnd = null;
                    foreach (TreeNode nd in tv.Nodes[0].Nodes)
                    {
                        if (nd.Checked)
                        {
                            rootnd = nd;
                            break;
                        }
                    }

                    string source_folder = rootnd.Tag.ToString();
                    string excontent_id = source_folder.Replace(backupfolder + @"\", "");
                    if (excontent_id.IndexOf('\\') > 0)
                    {
                        excontent_id = excontent_id.Substring(0, excontent_id.IndexOf('\\'));
                    }

                    for (int i = 0; i < lst_excontents.Count; i++)
                    {
                        if (lst_excontents[i].P_id.ToUpper().Equals(excontent_id.ToUpper()))
                        {
                            sched_taskCurrent_ += lst_excontents[i].ToXml();
                        }
                    }
                }
            }
            // End schedparam   

            for (int i = 0; i < schedparams.Count; i++)
            {
                // Parameters are written in the order they were added, after all content records.
                sched_taskCurrent_ += schedparams[i].ToXml();
            }

            // The caller's file system objects come last inside the task. An empty list adds
            // nothing.
            for (int i = 0; i < sfLst.Count; i++)
            {
                sched_taskCurrent_ += sfLst[i].ToXml();
            }

            // This closes the task element opened by WriteStartElement.
            sched_taskCurrent_ += t.WriteEndElement();

            // Send Command to Dataagent Now 
            RSConnection conn = null;
            try
            {
                // One connection carries a single command with code 305 and the whole XML as
                // payload, then waits for one reply.
                RSConnectionClient cc = new RSConnectionClient();
                conn = cc.connect(dataagent_hostname, port);

                RSCommandMessage cmdMsg = null;

                // create cmd for new sched
                cmdMsg = new RSCommandMessage(305, sched_taskCurrent_);

                //write message
                conn.sendMessage(cmdMsg);

                //receive ack
                RSCommandMessage ackMsg = conn.readCommandMessage();
                // The reply is read as an ack, and its code attribute parsed as an integer becomes
                // the return value. A parse failure is caught below like a connection failure.
                RX_ack ack = new RX_ack(ackMsg.getMessage());
                ret = int.Parse(ack.GetAttribute(RX_ack.AttributeKey.code.ToString()));

            }
            catch (Exception ex)
            {
                string s = ex.Message;
                // Every exception maps to the same code, including failures while sending or
                // parsing the ack, and the message text is not used.
                ret = RSC_errorcode.console_fail_to_connect_to_dataagent;
            }
            finally
            {
                // conn stays null if connect threw, so close runs only for a connection that was
                // opened.
                if (null != conn)
                {
                    conn.close();
                }

                conn = null;
            }

            return ret;
        }

        /// <summary>
        /// Same request layout as RestoreDataSet, but with no form-driven parameters, no content
        /// records and no early return. It is sent with command code 315 instead of 305.
        /// </summary>
        public Int32 RestoreAmazonS3DataSet(string sched_id, RX_agent agent, RX_dataset dataset, string localbackupname, List<RX_sched_fsobject> sfLst)
        {
            int ret = 0;
            string uuid = Guid.NewGuid().ToString();
            // Start Build schedule
            RX_sched sched = new RX_sched();
            sched.SetAttribute("id", sched_id);
            sched.SetAttribute("sched_type", Convert.ToString(7));
            sched.SetAttribute("name", RSResource.GetText("On Demand") + " - " + RX_dataset.FormatXml(dataset.P_name));
            sched.SetAttribute("name_scheme", agent.GetAttribute("hostname"));
            sched.SetAttribute("dataset_id", dataset.P_id);
            sched.SetAttribute("serial", dataset.P_agent_id);
            sched.SetAttribute("agenttype", agent.P_agenttype_id.ToString());
            sched.SetAttribute("schedule_enabled", Convert.ToString(4));
            sched.SetAttribute("deletefailed", Convert.ToString(2));
            sched.SetAttribute("autodiscovery", "100");
            sched.SetAttribute("since_snapshot_count", "0");
            sched.SetAttribute("retention_enabled", "0");
            sched.SetAttribute("copy_source_enabled", "0");
            sched.SetAttribute("copy_source_mode", "0");
            sched.SetAttribute("copy_source_count", "0");
            sched.SetAttribute("copy_target_enabled", "0");
            sched.SetAttribute("copy_target_mode", "0");
            sched.SetAttribute("copy_target_count", "0");
            sched.SetAttribute("command_remote", "");
            sched.SetAttribute("user_id", dataagent.P_user_id);
            // End Build schedule

            // Start Build task
            RX_task t = new RX_task();
            t.SetAttribute("id", uuid);
            t.SetAttribute("command", Convert.ToString(4));
            t.SetAttribute("start_datetime", Convert.ToString(0));
            // Same dataagent_id field as in RestoreDataSet, written with an explicit this.
            t.SetAttribute("dataagent_id", this.dataagent_id);
            t.SetAttribute("dataset_id", dataset.P_id);
            t.SetAttribute("serial", dataset.P_agent_id);
            t.SetAttribute("agenttype", agent.P_agenttype_id.ToString());
            t.SetAttribute("sched_id", sched_id);
            t.SetAttribute("taskstatus", Convert.ToString(2));
            t.SetAttribute("phase", Convert.ToString(0));
            t.SetAttribute("percent_completed", "100");
            t.SetAttribute("dataagent_ipaddress", dataagent_hostname);
            t.SetAttribute("dataagent_port", port.ToString());
            t.SetAttribute("user_id", dataagent.P_user_id);
            // End Build task

            List<RX_sched_param> schedparams = new List<RX_sched_param>();

            // Only restore_source and the Linux date format parameter are added, both with fixed
            // names. restore_source carries localbackupname unchanged.
            RX_sched_param sp_restore_source = new RX_sched_param();
            sp_restore_source.SetAttribute("name", RX_sched_param.PARAM_NAME.restore_source.ToString());
            sp_restore_source.SetAttribute("type", Convert.ToString(2));
            sp_restore_source.SetAttribute("value", localbackupname);
            schedparams.Add(sp_restore_source);
            // Restore Linux Time Stamps -->
            RX_sched_param restore_linux_dateformat = new RX_sched_param();
            restore_linux_dateformat.SetAttribute("name", RX_sched_param.PARAM_NAME.restore_linux_dateformat.ToString());
            restore_linux_dateformat.SetAttribute("type", Convert.ToString(2));
            // The Linux date format parameter always gets the same literal value, independent of
            // any input.
            restore_linux_dateformat.SetAttribute("value", Convert.ToString(2));
            schedparams.Add(restore_linux_dateformat);

            string sched_taskCurrent_;
            // Same append order as RestoreDataSet, with nothing between the dataset and the
            // parameters.
            sched_taskCurrent_ = t.WriteStartElement();
            sched_taskCurrent_ += sched.ToXml();

            // Start Filling
            sched_taskCurrent_ += dataagent.ToXml();

            RX_users u = new RX_users();
            u.P_id = dataagent.P_user_id;
            sched_taskCurrent_ += u.ToXml();

            sched_taskCurrent_ += agent.ToXml();

            RX_agenttype at = new RX_agenttype();
            at.P_id = agent.P_agenttype_id;
            sched_taskCurrent_ += at.ToXml();

            sched_taskCurrent_ += dataset.ToXml();

            for (int i = 0; i < schedparams.Count; i++)
            {
                sched_taskCurrent_ += schedparams[i].ToXml();
            }

            for (int i = 0; i < sfLst.Count; i++)
            {
                sched_taskCurrent_ += sfLst[i].ToXml();
            }

            // Closes the task element, after the caller's file system objects.
            sched_taskCurrent_ += t.WriteEndElement();

            // Send Command to Dataagent Now 
            RSConnection conn = null;
            try
            {
                RSConnectionClient cc = new RSConnectionClient();
                conn = cc.connect(dataagent_hostname, port);

                // This method sends a single command with code 315. The ack handling and error
                // mapping below match RestoreDataSet.
                RSCommandMessage cmdMsg = null;

                // create cmd for new sched
                cmdMsg = new RSCommandMessage(315, sched_taskCurrent_);

                //write message
                conn.sendMessage(cmdMsg);

                //receive ack
                RSCommandMessage ackMsg = conn.readCommandMessage();
                RX_ack ack = new RX_ack(ackMsg.getMessage());
                // The ack code becomes the return value. A missing or non-numeric code throws and
                // is reported as a connection failure.
                ret = int.Parse(ack.GetAttribute(RX_ack.AttributeKey.code.ToString()));

            }
            catch (Exception ex)
            {
                string s = ex.Message;
                // All exceptions collapse into the connection failure code, and the message is
                // discarded.
                ret = RSC_errorcode.console_fail_to_connect_to_dataagent;
            }
            finally
            {
                // Close only a connection that was actually opened.
                if (null != conn)
                {
                    conn.close();
                }
                conn = null;
            }

            return ret;
        }
    }

}
