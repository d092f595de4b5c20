/*
 * Base class for talking to one data agent endpoint. The host, port, console object and user
 * object are static, so every instance and caller shares them. Each send opens a fresh connection,
 * wraps the caller's XML inside the shared console element, sends it, reads the reply into the
 * response field and closes the connection. Results come back through lastEventCode (0 means
 * success) and lastEventMessage. Subclasses call sendRequest and then receiveResponse, so they
 * must check the code first: a failed call can leave an earlier reply in response.
 */
using System;
using RSWinXml;
using RSWinConnection;
using TaldeDor;
using RSWinUtil;

namespace DorvoRix.Comm
{
    public class RSBase
    {
        /// <summary>
        /// Set once from Program's settings when the type is first used; setCloudEndPoint replaces
        /// it for all instances. A null host makes every send return DATAAGENT_ADDRESS_NULL without
        /// trying to connect.
        /// </summary>
        private static string cloud_hostname = Program.dataagent_hostname;
        private static int cloud_port = Program.dataagent_port;

        private bool encrption;
        private bool compression;
        /// <summary>
        /// Shared by all instances: buildConsoleMessage uses its XML as the outer element of every
        /// request, and getSessionID and getUserID read from it.
        /// </summary>
        private static RX_console console = new RX_console();
        private static RX_users users = new RX_users();

        /// <summary>
        /// Holds the last reply read on this instance and is overwritten only when a reply is
        /// actually read; receiveResponse returns its text.
        /// </summary>
        private RSCommandMessage response;
        private RSCommandMessage request;

        /// <summary>
        /// 0 means success; otherwise it holds an errorcode from a server ack or one of the
        /// client-side exception codes set in the catch blocks.
        /// </summary>
        protected int lastEventCode;
        protected String lastEventMessage;

        public RSBase()
        {
            encrption = false;
            compression = false;
            response = null;
            request = null;
            lastEventCode = 0;
            lastEventMessage = null;
        }

        /// <summary>
        /// Two-phase exchange on one connection. It sends the command and reads an ack, and only if
        /// that ack's errorcode is 0 does it send data as a data message tagged dataMessageID and
        /// read a second ack, whose code and message become the result. For example, a first ack
        /// with errorcode 5 returns 5 and the data is never sent.
        /// </summary>
        protected int sendAndReceiveAck(ushort messageID, string message, ushort dataMessageID, byte[] data)
        {
            lastEventCode = 0;
            if (cloud_hostname == null)
            {
                lastEventCode = (int)RSCommandMessage.messageExceptionCode.DATAAGENT_ADDRESS_NULL;
                return lastEventCode;
            }
            RSConnection rsconn = null;
            try
            {
                RSConnectionClient rscmconn = new RSConnectionClient();
                rsconn = rscmconn.connect(cloud_hostname, cloud_port);
                buildConsoleMessage(messageID, message);
                if (!rsconn.sendMessage(request))
                    throw new Exception("fail to send message " + request.getMessage());

                response = rsconn.readCommandMessage();
                RX_ack rsack =
                    new RX_ack(response.getMessage());
                // A missing or non-numeric errorcode makes int.Parse throw, and the catch below
                // turns that into CLIENT_EXCEPTION.
                lastEventCode = int.Parse(rsack.GetAttribute(RX_ack.AttributeKey.errorcode.ToString()));
                lastEventMessage = rsack.GetAttribute(RX_ack.AttributeKey.errormessage.ToString());

                if (lastEventCode != 0)
                    return lastEventCode;


                RSDataMessage datamsg = new RSDataMessage(dataMessageID, data);
                if (!rsconn.sendMessage(datamsg))
                    throw new Exception("fail to send data message for " + messageID);
                response = rsconn.readCommandMessage();

                rsack = new RX_ack(response.getMessage());
                lastEventCode = int.Parse(rsack.GetAttribute(RX_ack.AttributeKey.errorcode.ToString()));
                lastEventMessage = rsack.GetAttribute(RX_ack.AttributeKey.errormessage.ToString());
            }
            catch (Exception e)
            {
                RSLogger.WriteLog(LogSeverity.Fatal, "exception: " + e.Message);
                // Connect, send, read and parse failures all end here, so callers see one code and
                // the log keeps the detail.
                lastEventCode = (int)TaldeDor.RSMessage.messageExceptionCode.CLIENT_EXCEPTION;

            }
            finally
            {
                // Runs on every path once a connection exists, including the early return after a
                // nonzero first ack.
                if (rsconn != null)
                    rsconn.close();
                rsconn = null;
            }
            return lastEventCode;
        }

        /// <summary>
        /// Replies on a connection owned by the caller, which stays open, with an ack carrying the
        /// current lastEventCode and, if set, lastEventMessage. A send that returns false or throws
        /// sets MESSAGE_CONNECTION_DROP, so lastEventCode then describes this reply rather than the
        /// earlier event.
        /// </summary>
        protected void sendGenericAck(RSConnection rsconn)
        {
            RSCommandMessage cmd = new RSCommandMessage();
            cmd.setMessageID(1);

            RX_ack rsack = new RX_ack();
            rsack.SetAttribute(RX_ack.AttributeKey.errorcode.ToString(), Convert.ToString(lastEventCode));
            if (lastEventMessage != null)
                rsack.SetAttribute(RX_ack.AttributeKey.errormessage.ToString(), lastEventMessage);

            cmd.setMessage(rsack.ToXml());
            try
            {
                if (!rsconn.sendMessage(cmd))
                    lastEventCode = (int)TaldeDor.RSMessage.messageExceptionCode.MESSAGE_CONNECTION_DROP;
            }
            catch (Exception ex)
            {
                RSLogger.WriteLog(LogSeverity.Fatal, "error when send message: " + cmd.getMessage() + " to " +
                    rsconn.getHostName() + ", " + ex.Message);
                lastEventCode = (int)TaldeDor.RSMessage.messageExceptionCode.MESSAGE_CONNECTION_DROP;

            }
            cmd = null;
        }

        /// <summary>
        /// sendRequest stores the reply, which is then parsed as an ack. A transport failure
        /// returns early with sendRequest's code and leaves lastEventMessage unchanged.
        /// </summary>
        protected int sendAndReceiveAck(ushort messageID, string message)
        {
            try
            {
                lastEventCode = sendRequest(messageID, message);
                if (lastEventCode != 0)
                    return lastEventCode;

                RX_ack rsack = new RX_ack(receiveResponse());
                lastEventCode = int.Parse(rsack.GetAttribute(RX_ack.AttributeKey.errorcode.ToString()));
                lastEventMessage = rsack.GetAttribute(RX_ack.AttributeKey.errormessage.ToString());
            }
            catch (Exception e)
            {
                RSLogger.WriteLog(LogSeverity.Fatal, "exception: " + e.Message);
                lastEventCode = (int)TaldeDor.RSMessage.messageExceptionCode.CLIENT_EXCEPTION;
            }
            return lastEventCode;
        }

        protected String receiveResponse()
        {
            if (response == null)
                return null;
            return response.getMessage();
        }

        /// <summary>
        /// A null message is sent as an empty string, which buildConsoleMessage turns into the bare
        /// console XML.
        /// </summary>
        protected int sendRequest(ushort messageID, RX_base message)
        {
            if (message == null)
            {
                lastEventCode = sendRequest(messageID, "");
                return lastEventCode;
            }

            lastEventCode = sendRequest(messageID, message.ToXml());
            return lastEventCode;
        }

        /// <summary>
        /// Only lastEventCode is reset here; lastEventMessage keeps whatever an earlier call left.
        /// On success the reply waits in response for receiveResponse.
        /// </summary>
        protected int sendRequest(ushort messageID, string message)
        {
            lastEventCode = 0;

            if (cloud_hostname == null)
            {
                lastEventCode = (int)RSCommandMessage.messageExceptionCode.DATAAGENT_ADDRESS_NULL;
                return lastEventCode;
            }
            RSConnection rsconn = null;
            try
            {
                RSConnectionClient rscmconn = new RSConnectionClient();
                rsconn = rscmconn.connect(cloud_hostname, cloud_port);
                buildConsoleMessage(messageID, message);
                if (!rsconn.sendMessage(request))
                    throw new Exception("fail to send message " + request.getMessage());

                // If connect or send throws, this line is skipped and response still holds the
                // previous reply, which is why callers check the returned code before reading it.
                response = rsconn.readCommandMessage();
            }
            catch (Exception e)
            {
                RSLogger.WriteLog(LogSeverity.Fatal, "exception: " + e.Message);
                lastEventCode = (int)TaldeDor.RSMessage.messageExceptionCode.CLIENT_EXCEPTION;

            }
            finally
            {
                if (rsconn != null)
                    rsconn.close();
                rsconn = null;
            }
            return lastEventCode;
        }

        public String getLastEventMessage()
        {
            return lastEventMessage;
        }
        public int getLastEventCode()
        {
            return lastEventCode;
        }

        //static methods
        public static RX_console getConsole()
        {
            return console;
        }
        public static void setConsole(RX_console c)
        {
            console = c;
        }

        public static String getCommunityId()
        {
            if (users != null)
            {
                return users.GetAttribute(RX_users.AttributeKey.communityid.ToString());
            }
            return null;
        }

        public static RX_users getUser()
        {
            return users;
        }

        public static void setUser(RX_users u)
        {
            users = u;
        }

        /// <summary>
        /// Changes the shared console object, so every instance using it sees the new host and
        /// port; the port is stored as decimal text.
        /// </summary>
        public static void setConsoleHost(string h, int p)
        {
            console.SetAttribute(RX_console.AttributeKey.consolehostname.ToString(), h);
            console.SetAttribute(RX_console.AttributeKey.consoleport.ToString(), p.ToString());
        }

        /// <summary>
        /// Takes effect for all instances at their next send, because each send reads these fields
        /// when it connects.
        /// </summary>
        public static void setCloudEndPoint(string dh, int p)
        {
            cloud_hostname = dh;
            cloud_port = p;
        }

        public void setEncription(bool on)
        {
            encrption = on;
        }
        public void setCompression(bool on)
        {
            compression = on;
        }

        public bool isEncriptionOn()
        {
            return encrption;
        }

        public bool isCompressionOn()
        {
            return compression;
        }

        public String getCloudHostName()
        {
            return cloud_hostname;
        }

        public int getCloudPort()
        {
            return cloud_port;
        }

        public String getSessionID()
        {
            if (console != null)
                return console.GetAttribute(RX_console.AttributeKey.sessionid.ToString());
            return null;
        }

        public String getUserID()
        {
            if (console != null)
                return console.GetAttribute(RX_console.AttributeKey.userid.ToString());
            return null;
        }

        /// <summary>
        /// Builds the command in the request field. A null or empty xmlblob gives console.ToXml()
        /// alone; otherwise the blob goes between the console start and end elements, so a blob
        /// &lt;a/&gt; becomes console-start + &lt;a/&gt; + console-end.
        /// </summary>
        private void buildConsoleMessage(UInt16 mid, string xmlblob)
        {
            request = null;
            request = new RSCommandMessage();
            request.setMessageID(mid);

            string m = "";
            if (string.IsNullOrEmpty(xmlblob))
                m = console.ToXml();
            else
            {
                m = console.WriteStartElement() + xmlblob + console.WriteEndElement();
            }
            request.setMessage(m);
        }

        private void buildConsoleMessage(UInt16 mid, RX_base m)
        {
            if (m == null)
            {
                buildConsoleMessage(mid, "");
                return;
            }
            buildConsoleMessage(mid, m.ToXml());
        }
    }
}
