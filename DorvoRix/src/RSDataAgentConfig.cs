/*
 * Acts as a client for a data agent reached over a local connection. Every method except
 * getReportXml opens its own connection to localhost on the agent's port, sends one command
 * message with an XML body, reads one reply and closes the connection in a finally block, so no
 * connection outlives a call. Most request bodies wrap optional child XML between the agent's
 * WriteStartElement and WriteEndElement output. A reply is handled in one of three ways: its
 * acknowledgement code attribute is parsed as an integer, it is parsed into a list of paths,
 * objects or properties, or it is returned as raw text. Exceptions inside each try block are
 * turned into a per-method fallback such as false, null, 301, an error code constant or the
 * exception message, and the only shared state touched is Program.dataagent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelriVan;
using RSWinConnection;
using TaldeDor;
using RSWinUtil;
using RSWinXml;

namespace DorvoRix
{
    /// <summary>
    /// Has no fields, so each call stands on its own and methods can be called in any order;
    /// getBackupHistory is the exception, because it writes an attribute onto the shared
    /// Program.dataagent object.
    /// </summary>
    public class RSDataAgentConfig
    {
        public RSDataAgentConfig()
        {
        }

        /// <summary>
        /// Asks the agent for its Amazon S3 settings and returns true only when the acknowledgement
        /// code is 0. lstprops stays null on every other path, including a non-zero code and any
        /// exception, so callers must check the return value before using the list. The same reply
        /// text is read twice: once as an acknowledgement to get the code, and once as a property
        /// list.
        /// </summary>
        public bool getAmazonS3Property(RX_dataagent dataagent, out List<RX_property> lstprops)
        {
            lstprops = null;
            RSConnection connection = null;

            try
            {
                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                // Only the port comes from the argument; the host is always localhost. Connecting
                // is the first step, so a connect failure skips the send and jumps to the catch
                // with connection still null, which the finally block checks before closing.
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);


                // The body is the agent's opening and closing elements with nothing between them,
                // so only the agent itself is described and no properties are sent.
                string xml = dataagent.WriteStartElement() +
                 dataagent.WriteEndElement();

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_getAmazonS3Property, xml);

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();
                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());
                // The code attribute is read as text and parsed. If that text is not a parseable
                // integer, int.Parse throws and the catch below turns it into false, the same as a
                // network failure.
                int code = int.Parse(ack.GetAttribute(RX_ack.AttributeKey.code + ""));
                if (code == 0)
                {
                    lstprops = RX_property.fromXml2List(rsCmdmsg.getMessage());
                }
                return code == 0;

            }
            catch (Exception e)
            {
                // Connect, send, read and parse failures are all reported only as false, and the
                // exception itself is discarded.
                return false;
            }
            finally
            {
                // Runs on both success and failure. The null check covers the case where connect
                // threw before connection was assigned.
                if (connection != null)
                    connection.close();
                connection = null;
            }
        }

        /// <summary>
        /// Sends the remove command with a bare agent element and returns the agent's
        /// acknowledgement code unchanged. A code of 0 and any other value the agent sends both
        /// pass straight through to the caller.
        /// </summary>
        public int removeAmazonS3Property(RX_dataagent dataagent)
        {
            RSConnection connection = null;

            try
            {
                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);


                string xml = dataagent.WriteStartElement() +
                 dataagent.WriteEndElement();

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_removeAmazonS3Support, xml);

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();
                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());
                int code = int.Parse(ack.GetAttribute(RX_ack.AttributeKey.code + ""));
                return code;

            }
            catch (Exception ex)
            {
                // Any exception gives the literal 301, not the RSC_errorcode constant that the
                // update and import methods return. Callers of the remove methods therefore see a
                // different failure value from callers of those methods.
                return 301;
            }
            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
        }

        /// <summary>
        /// Sends the given access and secret keys as two properties, named accessKey and secretKey,
        /// both with P_platform set to 2, and returns the agent's acknowledgement code. Unlike the
        /// get and remove methods, it builds the XML before opening the connection, so a failure
        /// while building never opens a socket.
        /// </summary>
        internal int updateAmazonS3Property(RX_dataagent dataagent, string accesskey, string secretkey)
        {
            int code = 0;
            RSConnection connection = null;

            try
            {

                // The order inside the agent element is fixed: accessKey first, then secretKey.
                // Each is produced by RX_property.ToXml and joined between the start and end
                // elements.
                string xml = dataagent.WriteStartElement() +
                (new RX_property() { P_name = "accessKey", P_value = accesskey, P_platform = 2 }.ToXml()) +
                (new RX_property() { P_name = "secretKey", P_value = secretkey, P_platform = 2 }.ToXml()) +
                dataagent.WriteEndElement();

                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_updateAmazonS3Property, xml);
                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();
                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());
                // Returning from inside try still runs the finally block first, so the connection
                // is closed before the parsed code reaches the caller. The local code variable is
                // used only on the exception path, for example giving con_fail_send_msg when the
                // reply has no numeric code.
                return int.Parse(ack.GetAttribute(RX_ack.AttributeKey.code + ""));

            }
            catch (Exception ex)
            {              
                // Every exception becomes con_fail_send_msg, whichever step threw, including
                // connect, read and int.Parse.
                code = RSC_errorcode.con_fail_send_msg;
            }
            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
            return code;
        }



        /// <summary>
        /// Same request and reply handling as getAmazonS3Property, but with the FTP server get
        /// command. lstprops is filled only when the code is 0, and false covers both a non-zero
        /// code and any exception.
        /// </summary>
        public bool getFTPServerProperty(RX_dataagent dataagent, out List<RX_property> lstprops)
        {
            lstprops = null;
            RSConnection connection = null;

            try
            {
                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                string xml = dataagent.WriteStartElement() +
                 dataagent.WriteEndElement();
                  
                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_getFtpServerProperty, xml);

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();
                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());
                int code = int.Parse(ack.GetAttribute(RX_ack.AttributeKey.code + ""));
                if (code == 0)
                {
                    lstprops = RX_property.fromXml2List(rsCmdmsg.getMessage());
                }
                return code == 0;
            }
            catch (Exception e)
            {
                return false;
            }
            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
        }
        
        /// <summary>
        /// FTP counterpart of removeAmazonS3Property: returns the agent's code as it is, or 301
        /// when anything throws.
        /// </summary>
        public int removeFTPServerProperty(RX_dataagent dataagent)
        {
            RSConnection connection = null;

            try
            {
                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);


                string xml = dataagent.WriteStartElement() +
                 dataagent.WriteEndElement();

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_removeFtpServerSupport, xml);

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();
                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());
                int code = int.Parse(ack.GetAttribute(RX_ack.AttributeKey.code + ""));
                return code;

            }
            catch (Exception ex)
            {
                return 301;
            }
            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
        }
        
        /// <summary>
        /// Unlike the Amazon S3, Azure and AliYun updates, this takes the properties from the
        /// caller as a list. It returns the agent's acknowledgement code, or con_fail_send_msg on
        /// any exception.
        /// </summary>
        internal int updateFTPServerProperty(RX_dataagent dataagent, List<RX_property> properties)
        {
            int code = 0;
            RSConnection connection = null;

            try
            {


                string xml = dataagent.WriteStartElement();
                // The list is iterated without a null check, so a null list throws here, before
                // any connection opens, and the method returns con_fail_send_msg. An empty list
                // sends a bare agent element. Two properties A and B give the start element, then
                // A's XML, then B's XML, then the end element.
                foreach (RX_property prop in properties)
                {
                    xml += prop.ToXml();
                }
                xml += dataagent.WriteEndElement();

                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_updateFTPServerProperty, xml);
                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();
                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());
                return int.Parse(ack.GetAttribute(RX_ack.AttributeKey.code + ""));

            }
            catch (Exception ex)
            {              
                code = RSC_errorcode.con_fail_send_msg;
            }
            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
            return code;
        }


        /// <summary>
        /// Azure version of the property fetch. It returns true and fills lstprops only when the
        /// acknowledgement code is 0. Otherwise lstprops is left null and the result is false, and
        /// the same happens after any exception.
        /// </summary>
        public bool getWindowsAzureProperty(RX_dataagent dataagent, out List<RX_property> lstprops)
        {
            lstprops = null;
            RSConnection connection = null;

            try
            {
                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);


                string xml = dataagent.WriteStartElement() +
                 dataagent.WriteEndElement();

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_getWindowsAzureProperty, xml);

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();
                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());
                int code = int.Parse(ack.GetAttribute(RX_ack.AttributeKey.code + ""));
                if (code == 0)
                {
                   lstprops = RX_property.fromXml2List(rsCmdmsg.getMessage());
                }
                return code == 0;

            }
            catch (Exception e)
            {
                return false;
            }
            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
        }
        
        /// <summary>
        /// Azure counterpart of the remove methods: passes the agent's code through, or returns 301
        /// on any exception.
        /// </summary>
        public int removeWindowsAzureProperty(RX_dataagent dataagent)
        {
            RSConnection connection = null;

            try
            {
                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);


                string xml = dataagent.WriteStartElement() +
                 dataagent.WriteEndElement();

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_removeWindowsAzureSupport, xml);

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();
                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());
                int code = int.Parse(ack.GetAttribute(RX_ack.AttributeKey.code + ""));
                return code;

            }
            catch (Exception ex)
            {
                return 301;
            }
            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
        }
        
        /// <summary>
        /// Sends three properties, named protocol, accountname and accountkey, in that order and
        /// each with P_platform 2. It then returns the agent's code, or con_fail_send_msg when
        /// anything throws. As with the other updates, the XML is built before connecting.
        /// </summary>
        internal int updateWindowsAzureProperty(RX_dataagent dataagent, string protocol, string accountName, string accountkey)
        {
            int code = 0;
            RSConnection connection = null;

            try
            {

                string xml = dataagent.WriteStartElement() +
                (new RX_property() { P_name = "protocol", P_value = protocol, P_platform = 2 }.ToXml()) +
                (new RX_property() { P_name = "accountname", P_value = accountName, P_platform = 2 }.ToXml()) +
                (new RX_property() { P_name = "accountkey", P_value = accountkey, P_platform = 2 }.ToXml()) +
                dataagent.WriteEndElement();

                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_updateWindowsAzureProperty, xml);
                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();
                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());
                return int.Parse(ack.GetAttribute(RX_ack.AttributeKey.code + ""));

            }
            catch (Exception ex)
            {              
                code = RSC_errorcode.con_fail_send_msg;
            }
            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
            return code;
        }

        /// <summary>
        /// AliYun version of the property fetch. The list is set only for code 0, and every other
        /// outcome, including exceptions, leaves it null and returns false.
        /// </summary>
        public bool getAliYunProperty(RX_dataagent dataagent, out List<RX_property> lstprops)
        {
            lstprops = null;
            RSConnection connection = null;

            try
            {
                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);


                string xml = dataagent.WriteStartElement() +
                 dataagent.WriteEndElement();

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_getAliYunProperty, xml);

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();
                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());
                int code = int.Parse(ack.GetAttribute(RX_ack.AttributeKey.code + ""));
                if (code == 0)
                {
                    lstprops = RX_property.fromXml2List(rsCmdmsg.getMessage());
                }
                return code == 0;

            }
            catch (Exception e)
            {
                return false;
            }
            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
        }
        
        /// <summary>
        /// AliYun counterpart of the remove methods: returns the agent's code unchanged, or 301
        /// after any exception.
        /// </summary>
        public int removeAliYunProperty(RX_dataagent dataagent)
        {
            RSConnection connection = null;

            try
            {
                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);


                string xml = dataagent.WriteStartElement() +
                 dataagent.WriteEndElement();

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_removeAliYunSupport, xml);

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();
                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());
                int code = int.Parse(ack.GetAttribute(RX_ack.AttributeKey.code + ""));
                return code;

            }
            catch (Exception ex)
            {
                return 301;
            }
            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
        }
        
        /// <summary>
        /// Sends the AliYun credentials as accessid followed by accesskey, both with P_platform 2,
        /// and returns the parsed acknowledgement code. Any exception, including a non-numeric
        /// code, gives con_fail_send_msg.
        /// </summary>
        internal int updateAliYunProperty(RX_dataagent dataagent, string accessid, string accesskey)
        {
            int code = 0;
            RSConnection connection = null;

            try
            {
                string xml = dataagent.WriteStartElement() +
                (new RX_property() { P_name = "accessid", P_value = accessid, P_platform = 2 }.ToXml()) +
                (new RX_property() { P_name = "accesskey", P_value = accesskey, P_platform = 2 }.ToXml()) +
                dataagent.WriteEndElement();

                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_updateAliYunProperty, xml);
                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();
                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());
                return int.Parse(ack.GetAttribute(RX_ack.AttributeKey.code + ""));

            }
            catch (Exception ex)
            {
                code = RSC_errorcode.con_fail_send_msg;
            }
            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
            return code;
        }

        /// <summary>
        /// Reads a whole file as text and returns it, without contacting the agent. There is no
        /// catch here, so a missing or unreadable file makes File.OpenText throw to the caller.
        /// </summary>
        public string getReportXml(string reportXmlFile)
        {
            string s = "";
            // The using block disposes the reader whether or not ReadToEnd succeeds.
            using (StreamReader sr = File.OpenText(reportXmlFile))
            {
                s = sr.ReadToEnd();
            }

            return s;

        }


        /// <summary>
        /// Asks for backup history covering the last lastNumberOfHours hours. It uses the agent
        /// held in Program.dataagent rather than a parameter, and returns the reply text without
        /// parsing it. After an exception it returns the exception's message instead, so one string
        /// carries either the reply or the error text.
        /// </summary>
        public string getBackupHistory(long lastNumberOfHours)
        {
            string err = "";
            RSConnection connection = null;

            try
            {
                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", Program.dataagent.P_port);

                // The hour count is written as an attribute on the shared Program.dataagent, and
                // nothing here removes it afterwards. Because this happens after connect, a
                // connect failure leaves the attribute as it was. A value of 24 is stored as the
                // text 24.
                Program.dataagent.SetAttribute(RX_dataagent.AttributeKey.lasthours + "", lastNumberOfHours + "");

                // The body is the agent's full ToXml output, not the start and end element pair
                // used by the other requests.
                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_getDataSetBackupXml, Program.dataagent.ToXml());

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();
                err = rsCmdmsg.getMessage();

            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }

            return err;
        }

        /// <summary>
        /// Fetches the agent's configuration with the get-property command and returns the reply
        /// text unparsed. No acknowledgement code is checked here, and any exception comes back as
        /// its message in the same return value.
        /// </summary>
        public string getDataAgentConfig(RX_dataagent dataagent)
        {
            string err = "";
            RSConnection connection = null;

            try
            {
                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

        
                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_getProperty, dataagent.WriteStartElement() + dataagent.WriteEndElement());
                
                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();
                err = rsCmdmsg.getMessage();

            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }

            return err;
        }

        /// <summary>
        /// Lists folders in an Amazon S3 bucket through the agent. The request body is a standalone
        /// browse element with browse_id and bucketname, not wrapped in the agent element. It
        /// returns the parsed path list, or null both for an empty reply and for any exception.
        /// </summary>
        public List<RX_fspath> browseAmazonS3Bucket(RX_dataagent dataagent, string browse_id, string bucketname)
        {
            RSConnection connection = null;

            try
            {
                RX_amazons3_bucket_browse amazonbucket = new RX_amazons3_bucket_browse();
                amazonbucket.SetAttribute(RX_amazons3_bucket_browse.AttributeKey.browse_id + "", browse_id);
                amazonbucket.SetAttribute(RX_amazons3_bucket_browse.AttributeKey.bucketname + "", bucketname);

                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_getAmazonS3Folders, amazonbucket.ToXml());

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();

                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());

                // A null or empty reply gives null rather than an empty list; only non-empty text
                // reaches RX_fspath.fromXml2List.
                if (!(String.IsNullOrEmpty(rsCmdmsg.getMessage())))
                {
                    List<RX_fspath> lstfspath = RX_fspath.fromXml2List(rsCmdmsg.getMessage());

                    return lstfspath;
                }
                return null;

            }

            catch (Exception ex)
            {
                return null;
            }

            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
        }

        /// <summary>
        /// Sends the selected paths to the agent for import from Amazon S3. It returns the
        /// acknowledgement code, or con_fail_send_msg on any exception. Unlike the update methods,
        /// it connects before building the path XML.
        /// </summary>
        public int importAmazonS3DataSets(RX_dataagent dataagent, List<RX_fspath> lst_fspath)
        {
            int code = 0;
            RSConnection connection = null;

            try
            {
                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                // A null list is treated like an empty one, so the request holds only the agent
                // element. Each path's XML is appended in list order: three paths give the start
                // element, then path one, path two and path three, then the end element.
                string fspathxml = "";
                if (lst_fspath != null)
                {
                    foreach (RX_fspath fspath in lst_fspath)
                    {
                        fspathxml += fspath.ToXml();
                    }
                }

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_importAmazonS3DataSets, dataagent.WriteStartElement() + fspathxml + dataagent.WriteEndElement());

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();
                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());
                code = int.Parse(ack.GetAttribute(RX_ack.AttributeKey.code + ""));
                return code;
            }

            catch (Exception ex)
            {
                code = RSC_errorcode.con_fail_send_msg;
            }

            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
            return code;
        }

        /// <summary>
        /// Same flow as importAmazonS3DataSets but with the Azure import command. A null path list
        /// sends a bare agent element, and any exception returns con_fail_send_msg.
        /// </summary>
        public int importWindowsAzureDataSets(RX_dataagent dataagent, List<RX_fspath> lst_fspath)
        {
            int code = 0;
            RSConnection connection = null;

            try
            {
                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                string fspathxml = "";
                if (lst_fspath != null)
                {
                    foreach (RX_fspath fspath in lst_fspath)
                    {
                        fspathxml += fspath.ToXml();
                    }
                }

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_importWindowsAzureDataSets, dataagent.WriteStartElement() + fspathxml + dataagent.WriteEndElement());

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();
                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());
                code = int.Parse(ack.GetAttribute(RX_ack.AttributeKey.code + ""));
                return code;
            }

            catch (Exception ex)
            {
                code = RSC_errorcode.con_fail_send_msg;
            }

            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
            return code;
        }

        /// <summary>
        /// AliYun import: the paths are serialized in list order inside the agent element, with
        /// null treated as empty. It returns the parsed code, or con_fail_send_msg after any
        /// exception.
        /// </summary>
        public int importAliYunDataSets(RX_dataagent dataagent, List<RX_fspath> lst_fspath)
        {
            int code = 0;
            RSConnection connection = null;

            try
            {
                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                string fspathxml = "";
                if (lst_fspath != null)
                {
                    foreach (RX_fspath fspath in lst_fspath)
                    {
                        fspathxml += fspath.ToXml();
                    }
                }

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_importAliYunDataSets, dataagent.WriteStartElement() + fspathxml + dataagent.WriteEndElement());

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();
                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());
                code = int.Parse(ack.GetAttribute(RX_ack.AttributeKey.code + ""));
                return code;
            }

            catch (Exception ex)
            {
                code = RSC_errorcode.con_fail_send_msg;
            }

            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
            return code;
        }

        /// <summary>
        /// FTP server import, with the same body layout and failure value as the other import
        /// methods.
        /// </summary>
        public int importFTPServerDataSets(RX_dataagent dataagent, List<RX_fspath> lst_fspath)
        {
            int code = 0;
            RSConnection connection = null;

            try
            {
                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                string fspathxml = "";
                if (lst_fspath != null)
                {
                    foreach (RX_fspath fspath in lst_fspath)
                    {
                        fspathxml += fspath.ToXml();
                    }
                }

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_importFtpServerDataSets, dataagent.WriteStartElement() + fspathxml + dataagent.WriteEndElement());

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();
                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());
                code = int.Parse(ack.GetAttribute(RX_ack.AttributeKey.code + ""));
                return code;
            }

            catch (Exception ex)
            {
                code = RSC_errorcode.con_fail_send_msg;
            }

            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
            return code;
        }

        /// <summary>
        /// Asks for backups stored in Amazon S3, optionally narrowed to one dataset. It returns the
        /// parsed paths, or null for an empty reply or any exception.
        /// </summary>
        public List<RX_fspath> getAmazonS3Backups(RX_dataagent dataagent, RX_dataset dataset)
        {
            RSConnection connection = null;

            try
            {
                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                // The dataset element is sent only when dataset is non-null and its P_id is
                // non-empty; otherwise the request carries just the agent element. A dataset with
                // P_id "" is therefore sent the same way as null.
                string datasetxml = "";
                if (dataset != null && !String.IsNullOrEmpty(dataset.P_id))
                {
                    datasetxml = dataset.ToXml();
                }

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_getAmazonS3Backups, dataagent.WriteStartElement() + datasetxml + dataagent.WriteEndElement());

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();

                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());

                if (!(String.IsNullOrEmpty(rsCmdmsg.getMessage())))
                {
                    List<RX_fspath> lstfspath = RX_fspath.fromXml2List(rsCmdmsg.getMessage());

                    return lstfspath;
                }
                return null;

            }

            catch (Exception ex)
            {
                return null;
            }

            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
        }

        /// <summary>
        /// Browses an FTP location through the agent. Unlike the S3 and AliYun browse methods, it
        /// sets only bucketname and no browse_id. The browse element is sent without the agent
        /// wrapper, and null means either an empty reply or an exception.
        /// </summary>
        public List<RX_fspath> browseFTPServerBucket(RX_dataagent dataagent, string bucketname)
        {
            RSConnection connection = null;

            try
            {
                RX_ftpserver_bucket_browse ftpbucket = new RX_ftpserver_bucket_browse();
                ftpbucket.SetAttribute(RX_ftpserver_bucket_browse.AttributeKey.bucketname + "", bucketname);


                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_getFtpServerBrowse, ftpbucket.ToXml());

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();

                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());

                if (!(String.IsNullOrEmpty(rsCmdmsg.getMessage())))
                {
                    List<RX_fspath> lstfspath = RX_fspath.fromXml2List(rsCmdmsg.getMessage());

                    return lstfspath;
                }
                return null;

            }

            catch (Exception ex)
            {
                return null;
            }

            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
        }

        /// <summary>
        /// Lists FTP server backups, adding the dataset element only when dataset is non-null and
        /// has a non-empty P_id. It returns the parsed paths, or null for an empty reply or any
        /// failure.
        /// </summary>
        public List<RX_fspath> getFTPServerBackups(RX_dataagent dataagent, RX_dataset dataset)
        {
            RSConnection connection = null;

            try
            {
                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                string datasetxml = "";
                if (dataset != null && !String.IsNullOrEmpty(dataset.P_id))
                {
                    datasetxml = dataset.ToXml();
                }

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_getFtpServerBackups, dataagent.WriteStartElement() + datasetxml + dataagent.WriteEndElement());

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();

                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());

                if (!(String.IsNullOrEmpty(rsCmdmsg.getMessage())))
                {
                    List<RX_fspath> lstfspath = RX_fspath.fromXml2List(rsCmdmsg.getMessage());

                    return lstfspath;
                }
                return null;

            }

            catch (Exception ex)
            {
                return null;
            }

            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
        }

        /// <summary>
        /// Browses Azure storage with a standalone browse element that carries browse_id and the
        /// containerName value. The result has the same shape as the other browse methods: a parsed
        /// list, or null for an empty reply or an exception.
        /// </summary>
        public List<RX_fspath> browseWindowsAzureBucket(RX_dataagent dataagent, string browse_id, string containerName)
        {
            RSConnection connection = null;

            try
            {
                RX_windowsazure_container_browse windowsazurebucket = new RX_windowsazure_container_browse();
                windowsazurebucket.SetAttribute(RX_windowsazure_container_browse.AttributeKey.browse_id + "", browse_id);                
                windowsazurebucket.SetAttribute(RX_windowsazure_container_browse.AttributeKey.accountkey + "", containerName);


                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_getWindowsAzureFolders, windowsazurebucket.ToXml());

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();

                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());

                if (!(String.IsNullOrEmpty(rsCmdmsg.getMessage())))
                {
                    List<RX_fspath> lstfspath = RX_fspath.fromXml2List(rsCmdmsg.getMessage());

                    return lstfspath;
                }
                return null;

            }

            catch (Exception ex)
            {
                return null;
            }

            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
        }

        /// <summary>
        /// Azure backup listing. The dataset is included only when it is non-null and has a
        /// non-empty P_id, and an empty reply or any exception gives null.
        /// </summary>
        public List<RX_fspath> getWindowsAzureBackups(RX_dataagent dataagent, RX_dataset dataset)
        {
            RSConnection connection = null;

            try
            {
                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                string datasetxml = "";
                if (dataset != null && !String.IsNullOrEmpty(dataset.P_id))
                {
                    datasetxml = dataset.ToXml();
                }

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_getWindowsAzureBackups, dataagent.WriteStartElement() + datasetxml + dataagent.WriteEndElement());

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();

                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());

                if (!(String.IsNullOrEmpty(rsCmdmsg.getMessage())))
                {
                    List<RX_fspath> lstfspath = RX_fspath.fromXml2List(rsCmdmsg.getMessage());

                    return lstfspath;
                }
                return null;

            }

            catch (Exception ex)
            {
                return null;
            }

            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
        }

        /// <summary>
        /// Browses an AliYun bucket using browse_id and bucketname in a standalone browse element,
        /// returning the parsed paths or null.
        /// </summary>
        public List<RX_fspath> browseAliYunBucket(RX_dataagent dataagent, string browse_id, string bucketname)
        {
            RSConnection connection = null;

            try
            {
                RX_aliyun_bucket_browse aliyunbucket = new RX_aliyun_bucket_browse();
                aliyunbucket.SetAttribute(RX_aliyun_bucket_browse.AttributeKey.browse_id + "", browse_id);
                aliyunbucket.SetAttribute(RX_aliyun_bucket_browse.AttributeKey.bucketname + "", bucketname);

                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_getAliYunFolders, aliyunbucket.ToXml());

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();

                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());

                if (!(String.IsNullOrEmpty(rsCmdmsg.getMessage())))
                {
                    List<RX_fspath> lstfspath = RX_fspath.fromXml2List(rsCmdmsg.getMessage());

                    return lstfspath;
                }
                return null;

            }

            catch (Exception ex)
            {
                return null;
            }

            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
        }

        /// <summary>
        /// AliYun backup listing, with the same optional-dataset rule and null fallback as the
        /// Amazon S3 and Azure versions.
        /// </summary>
        public List<RX_fspath> getAliYunBackups(RX_dataagent dataagent, RX_dataset dataset)
        {
             RSConnection connection = null;

            try
            {
                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                string datasetxml = "";
                if (dataset != null && !String.IsNullOrEmpty(dataset.P_id))
                {
                    datasetxml = dataset.ToXml();
                }

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_getAliYunBackups, dataagent.WriteStartElement() + datasetxml + dataagent.WriteEndElement());

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();

                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());

                if (!(String.IsNullOrEmpty(rsCmdmsg.getMessage())))
                {
                    List<RX_fspath> lstfspath = RX_fspath.fromXml2List(rsCmdmsg.getMessage());

                    return lstfspath;
                }
                return null;

            }

            catch (Exception ex)
            {
                return null;
            }

            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
        }

        /// <summary>
        /// Lists local backups for a dataset. Unlike the cloud backup queries, dataset is
        /// serialized with no null or P_id check, so a null dataset throws inside try and the
        /// method returns null. That is the same value an empty reply produces.
        /// </summary>
        public List<RX_fspath> getLocalBackups(RX_dataagent dataagent, RX_dataset dataset)
        {
            RSConnection connection = null;

            try
            {
                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_getLocalBackups, dataagent.WriteStartElement() + dataset.ToXml() + dataagent.WriteEndElement());

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();

                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());

                if (!(String.IsNullOrEmpty(rsCmdmsg.getMessage())))
                {
                    List<RX_fspath> lstfspath = RX_fspath.fromXml2List(rsCmdmsg.getMessage());

                    return lstfspath;
                }
                return null;

            }

            catch (Exception ex)
            {
                return null;
            }

            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
        }

        /// <summary>
        /// Browses one local backup, chosen by dataset id and timestamp, and returns the parsed
        /// path list or null. Here the browse element is nested inside the agent element, unlike
        /// the cloud browse requests.
        /// </summary>
        public List<RX_fspath> browseLocalBackup(RX_dataagent dataagent, string dataset_id, string backuptimestamp)
        {
            RSConnection connection = null;

            try
            {
                RX_local_backup_browse localbackup_browse = new RX_local_backup_browse();
                localbackup_browse.SetAttribute(RX_local_backup_browse.AttributeKey.dataset_id + "", dataset_id);
                localbackup_browse.SetAttribute(RX_local_backup_browse.AttributeKey.timestamp + "", backuptimestamp);

                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_browseLocalBackup, dataagent.WriteStartElement() + localbackup_browse.ToXml() + dataagent.WriteEndElement());

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();

                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());

                if (!(String.IsNullOrEmpty(rsCmdmsg.getMessage())))
                {
                    List<RX_fspath> lstfspath = RX_fspath.fromXml2List(rsCmdmsg.getMessage());

                    return lstfspath;
                }
                return null;

            }

            catch (Exception ex)
            {
                return null;
            }

            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
        }

        /// <summary>
        /// Fetches the versions of one object at path inside a local backup, chosen by dataset and
        /// timestamp, and returns them through fso rather than as a return value.
        /// </summary>
        internal void LoadLocalBackupObjectVersions(RX_dataagent dataagent, RX_dataset dataset, string backuptimestamp, string path, out List<RX_fsobject_task> fso)
        {
            // fso is assigned an empty list before anything can fail. After an exception or an
            // empty reply the caller therefore still gets a non-null, empty list, and the catch
            // below discards the exception.
            fso = new List<RX_fsobject_task>();

            RSConnection connection = null;

            try
            {
                RX_local_backup_object_version_browse localbackup_browse = new RX_local_backup_object_version_browse();
                // The dataset id is read from the dataset's id attribute, so a null dataset throws
                // here, before any connection opens, and fso stays empty.
                localbackup_browse.SetAttribute(RX_local_backup_object_version_browse.AttributeKey.dataset_id + "", dataset.GetAttribute(RX_dataset.AttributeKey.id +""));
                localbackup_browse.SetAttribute(RX_local_backup_object_version_browse.AttributeKey.timestamp + "", backuptimestamp);
                // Only path goes through RX_base.FormatXml before being set as an attribute; the
                // dataset id and timestamp are set as given.
                localbackup_browse.SetAttribute(RX_local_backup_object_version_browse.AttributeKey.path + "", RX_base.FormatXml(path));

                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_browseLocalBackupObjectVersion, dataagent.WriteStartElement() + localbackup_browse.ToXml() + dataagent.WriteEndElement());

                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();

                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());

                if (!(String.IsNullOrEmpty(rsCmdmsg.getMessage())))
                {
                       fso = RX_fsobject_task.fromXml2List(rsCmdmsg.getMessage());
                }
              
            }

            catch (Exception ex)
            {
                
            }

            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
        }

        /// <summary>
        /// Lists the objects under startpath in a local backup. It has the same out-parameter
        /// contract as LoadLocalBackupObjectVersions: a parsed RX_fsobject list on a non-empty
        /// reply, otherwise the empty list assigned first.
        /// </summary>
        internal void LoadLocalBackup(RX_dataagent dataagent, RX_dataset dataset, string backuptimestamp, string startpath, out List<RX_fsobject> fso)
        {
            fso = new List<RX_fsobject>();

            RSConnection connection = null;

            try
            {
                RX_local_backup_browse localbackup_browse = new RX_local_backup_browse();
                localbackup_browse.SetAttribute(RX_local_backup_browse.AttributeKey.dataset_id + "", dataset.GetAttribute(RX_dataset.AttributeKey.id + ""));
                localbackup_browse.SetAttribute(RX_local_backup_browse.AttributeKey.timestamp + "", backuptimestamp);
                // startpath is passed through RX_base.FormatXml, like path in the versions
                // request, before it goes into the browse element. That element is then wrapped in
                // the agent element.
                localbackup_browse.SetAttribute(RX_local_backup_browse.AttributeKey.startpath + "", RX_base.FormatXml(startpath));

                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_browseLocalBackupObject, dataagent.WriteStartElement() + localbackup_browse.ToXml() + dataagent.WriteEndElement());
                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();

                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());
                // Only a non-empty reply replaces the initial empty list. A null or empty reply,
                // or an exception from parsing, leaves fso as the empty list.
                if (!(String.IsNullOrEmpty(rsCmdmsg.getMessage())))
                {
                    fso = RX_fsobject.fromXml2List(rsCmdmsg.getMessage());
                }

            }
           
            catch (Exception ex)
            {
               
            }

            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
        }

        /// <summary>
        /// Sends a caller-supplied property list with the set-property command and returns the
        /// agent's acknowledgement code, or con_fail_send_msg on any exception. The XML is built
        /// before the connection is opened.
        /// </summary>
        internal int updateDataAgentProperty(RX_dataagent dataagent, List<RX_property> lst)
        {
            int code = 0;
            RSConnection connection = null;

            try
            {

                string xml = dataagent.WriteStartElement();
                // A null list is allowed and sends only the agent element. Properties are appended
                // in index order, so lst[0] comes first inside the element.
                if (lst != null)
                {
                    for (int i = 0; i < lst.Count; i++)
                    {
                        xml += lst[i].ToXml();
                    }
                }
               
                xml += dataagent.WriteEndElement();

                RSConnectionClient rsconnectionclient = new RSConnectionClient();
                connection = rsconnectionclient.connect("localhost", dataagent.P_port);

                RSCommandMessage commandmsg = new RSCommandMessage((UInt16)RSCommand.rs_cmd_dataagent_setProperty, xml);
                connection.sendMessage(commandmsg);

                RSCommandMessage rsCmdmsg = connection.readCommandMessage();
                RX_ack ack = new RX_ack(rsCmdmsg.getMessage());
                // Here the code is stored and returned after the finally block instead of from
                // inside try. The outcome is the same: the connection is closed, then 0 or
                // whatever code the agent sent is returned.
                code = int.Parse(ack.GetAttribute(RX_ack.AttributeKey.code + ""));

            }
            catch (Exception ex)
            {
                code = RSC_errorcode.con_fail_send_msg;
            }
            finally
            {
                if (connection != null)
                    connection.close();
                connection = null;
            }
            return code;
        }
    }
}
