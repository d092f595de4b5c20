/*
 * Sends data-agent commands from the console side to a remote server and turns the replies into
 * return codes, XML strings, lists or downloaded files. Almost every method wraps a request
 * element between a data agent's start and end element strings. It then sends it through the
 * inherited sendRequest or sendAndReceiveAck and reads the reply with receiveResponse. It parses
 * the reply as an RX_ack whose code attribute becomes the result. The license upload and the two
 * log downloads open their own connection instead, because they stream bytes over several
 * messages. Outcomes are left in the shared lastEventCode and, for some calls, lastEventMessage,
 * which callers read after each call. Data-agent lists are cached in RSCaching and evicted after
 * changes.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace DorvoRix.Comm
{
  /// <summary>
  /// One instance holds the outcome of its most recent call in the inherited lastEventCode, and for
  /// several calls the inherited lastEventMessage. Calls on the same instance therefore overwrite
  /// each other's status. Most methods compare against
  /// TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS. They return early with the non-success code, or
  /// with null for methods that return data.
  /// </summary>
  internal sealed class RSDataAgent : RSBase
    {
        internal RSDataAgent()
            : base()
        {
            // Starts the shared status at 0. applyLicense returns this value unchanged if its
            // outer catch fires before any reply has been parsed on this instance.
            this.lastEventCode = 0;
        }

        /// <summary>
        /// Two round trips on one connection. A command carrying the data agent is sent and
        /// acknowledged, and only if that first ack reports success are the raw license file bytes
        /// sent as a data message. A second ack is then read. The result is lastEventCode after
        /// whichever step ran last, or after the error handling below.
        /// </summary>
        public int applyLicense(RSWinXml.RX_dataagent dataagent, string licenseFile)
        {
            RSWinConnection.RSConnection connection = null;

            try
            {
                // Writes the current user ID into the caller's dataagent object as its address
                // attribute before the element is serialized, so the change is visible to the
                // caller after the call.
                dataagent.SetAttribute(RSWinXml.RX_dataagent.AttributeKey.address.ToString(), Program.getUserID());
                // The file is opened before any connection is made. If the open throws, no message
                // is sent and the empty outer catch returns lastEventCode as it already stood.
                using (FileStream fs = File.Open(licenseFile, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                        RSWinConnection.RSConnectionClient client = new RSWinConnection.RSConnectionClient();
                        // A dedicated connection is used here instead of sendRequest, because the
                        // license exchange needs a command, an ack, a data message and a second
                        // ack on the same socket.
                        connection = client.connect(Program.getCloudHostName(), Program.getCloudPort());

                        // Payload nesting is the console element around an empty data agent
                        // element, built from start and end strings with nothing between the inner
                        // pair.
                        TaldeDor.RSCommandMessage cmsg = new TaldeDor.RSCommandMessage((ushort)TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_LICENSE_APPLY, RSBase.getConsole().WriteStartElement() + dataagent.WriteStartElement() + dataagent.WriteEndElement() + RSBase.getConsole().WriteEndElement());
                        connection.sendMessage(cmsg);

                        TaldeDor.RSCommandMessage rcmsg = connection.readCommandMessage();
                        RSWinXml.RX_ack ack = new RSWinXml.RX_ack(rcmsg.getMessage());
                        // The code in this first ack decides whether the file is sent at all. Any
                        // non-success code skips the upload and is returned as is.
                        this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));

                        if (this.lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                        {
                            int read = 0;
                            // The buffer is sized to the whole file up front, and the loop below
                            // fills it in slices of at most 1024 bytes. For a 2500-byte file the
                            // reads are 1024, 1024 and 452, totalBufRead reaches 2500 and the loop
                            // breaks. For an empty file the first read asks for 0 bytes, returns 0
                            // and an empty data message is sent.
                            byte[] buf = new byte[fs.Length];
                            int totalBufRead = 0;
                            //Reads licenses.
                            while ((read = fs.Read(buf, totalBufRead, Math.Min(1024, buf.Length - totalBufRead))) > 0)
                            {
                                totalBufRead += read;
                                // Stops once the buffer is full, so a final read of size 0 is not
                                // requested. The read offset never passes the buffer end.
                                if (totalBufRead >= buf.Length)
                                    break;
                            }
                            // The data message carries the raw bytes with no XML wrapping, under
                            // the request message ID rather than the event ID used for the
                            // command.
                            TaldeDor.RSDataMessage dmsg = new TaldeDor.RSDataMessage((ushort)TaldeDor.RSMessageDef.eMessage.REQUEST_V_AGENT_LICENSE_APPLY, buf);
                            connection.sendMessage(dmsg);

                            // Reuses rcmsg to receive the second reply and converts it to a
                            // command message so its XML text can be parsed as an ack.
                            connection.readMessage(rcmsg);
                            TaldeDor.RSCommandMessage temp = rcmsg.toRSCommandMessage();
                            RSWinXml.RX_ack ack1 = new RSWinXml.RX_ack(temp.getMessage());
                            this.lastEventCode = int.Parse(ack1.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
                        }
                    }
                    catch (Exception)
                    {
                        // An exception after a successful first ack, or before any ack, turns a
                        // success code into EVENT_E_SOCKET_EXCEPTION. An error code already
                        // received from the server is kept as the result.
                        if (this.lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                            this.lastEventCode = TaldeDor.RSMessageDef.eEvent.EVENT_E_SOCKET_EXCEPTION;

                        sendGenericAck(connection);
                    }
                    finally
                    {
                        // The connection is closed whether or not the exchange succeeded. Errors
                        // from close are ignored so they cannot replace the recorded code.
                        if (connection != null)
                        {
                            try
                            {
                                connection.close();
                            }
                            catch
                            {
                                //Error in closing, ignore.
                            }
                        }
                        connection = null;
                    }
                }
            }
            catch (Exception)
            {
            }
            // The license file stream is disposed by the using block before this return.
            // Exceptions from opening the file or from the handlers end up in the empty catch
            // above.
            return lastEventCode;
        }

        /// <summary>
        /// Request and reply pattern shared by most methods below. The send code is stored and
        /// returned at once if it is not success. Otherwise the reply is read and parsed as an
        /// RX_ack, and its code attribute, when present, replaces the stored code.
        /// </summary>
        public int startLocalBackup(RSWinXml.RX_dataagent dataagent, string requestXml)
        {
            this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_BACKUP_LOCAL, dataagent.WriteStartElement() + requestXml + dataagent.WriteEndElement());
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return this.lastEventCode;

            string msg = this.receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(msg);
            // When the reply lacks a code attribute the success code from sendRequest stays in
            // lastEventCode, so a reply without a code counts as success.
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            // Both branches return the same value, so the result is simply the final
            // lastEventCode.
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return this.lastEventCode;
            }
            return this.lastEventCode;
        }

        /// <summary>
        /// Same flow as startLocalBackup, using the online backup message ID. The caller's
        /// requestXml is inserted verbatim between the data agent tags.
        /// </summary>
        public int startOnlineBackup(RSWinXml.RX_dataagent dataagent, string requestXml)
        {
            this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_BACKUP_ONLINE, dataagent.WriteStartElement() + requestXml + dataagent.WriteEndElement());
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return this.lastEventCode;

            string msg = this.receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return this.lastEventCode;
            }
            return this.lastEventCode;
        }

        /// <summary>
        /// Same flow as startLocalBackup, using the local restore message ID. requestXml must
        /// already be well-formed XML, since it is concatenated without escaping.
        /// </summary>
        public int startRestoreFromLocalBackup(RSWinXml.RX_dataagent dataagent, string requestXml)
        {
            this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_RESTORE_LOCAL, dataagent.WriteStartElement() + requestXml + dataagent.WriteEndElement());
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return this.lastEventCode;

            string msg = this.receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return this.lastEventCode;
            }
            return this.lastEventCode;
        }

        /// <summary>
        /// Same send, ack and code flow as startLocalBackup, sent with the
        /// EVENT_V_AGENT_RESTORE_AMAZON_S3 message ID.
        /// </summary>
        public int startRestoreFromAmazonS3(RSWinXml.RX_dataagent dataagent, string requestXml)
        {
            this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_RESTORE_AMAZON_S3, dataagent.WriteStartElement() + requestXml + dataagent.WriteEndElement());
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return this.lastEventCode;

            string msg = this.receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return this.lastEventCode;
            }
            return this.lastEventCode;
        }

        /// <summary>
        /// The request carries browse_id and bucketname attributes inside the data agent element.
        /// The send result is stored but not checked, so receiveResponse runs even after a failed
        /// send. Any non-empty reply is parsed into RX_fspath entries, and an empty or null reply
        /// gives null.
        /// </summary>
        public List<RSWinXml.RX_fspath> browseAmazonS3Bucket(RSWinXml.RX_dataagent dataagent, string browse_id, string bucketname)
        {
            RSWinXml.RX_amazons3_bucket_browse amazons3_bucket_browse = new RSWinXml.RX_amazons3_bucket_browse();

            // set attribute
            amazons3_bucket_browse.SetAttribute(RSWinXml.RX_amazons3_bucket_browse.AttributeKey.browse_id.ToString(), browse_id);
            amazons3_bucket_browse.SetAttribute(RSWinXml.RX_amazons3_bucket_browse.AttributeKey.bucketname.ToString(), bucketname);

            this.lastEventCode = sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_BROWSE_AMAZON_S3_BUCKET, dataagent.WriteStartElement() + amazons3_bucket_browse.ToXml() + dataagent.WriteEndElement());
            string temp = receiveResponse();


            // No ack code is inspected here. An error reply that is not empty is still handed to
            // RX_fspath.fromXml2List, and callers must check lastEventCode only for the send
            // outcome.
            if (!string.IsNullOrEmpty(temp))
            {
                return RSWinXml.RX_fspath.fromXml2List(temp);
            }
            return null;
        }

        /// <summary>
        /// Asks for the backup list of the given dataset by serializing the whole dataset inside
        /// the data agent element. It has the same unchecked send and empty-reply-to-null rule as
        /// browseAmazonS3Bucket.
        /// </summary>
        public List<RSWinXml.RX_fspath> getAmazonS3Backups(RSWinXml.RX_dataagent dataagent, RSWinXml.RX_dataset dataset)
        {
            this.lastEventCode = sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_GET_AMAZON_S3_BUCKETS, dataagent.WriteStartElement() + dataset.ToXml() + dataagent.WriteEndElement());
            string temp = receiveResponse();

            if (!string.IsNullOrEmpty(temp))
            {
                return RSWinXml.RX_fspath.fromXml2List(temp);
            }
            return null;
        }

        /// <summary>
        /// getAmazonS3Property
        /// </summary>
        /// <param name="dataagent"></param>
        /// <returns></returns>
        public bool getAmazonS3Property(RSWinXml.RX_dataagent dataagent)
        {
            // Unlike the other requests, the full dataagent.ToXml() is sent as the payload, not an
            // element wrapped between start and end tags. The method returns true only when the
            // parsed ack code is success. A missing code makes int.Parse throw, which the catch
            // turns into false. lastEventCode then keeps the sendRequest result.
            try
            {
                this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_GET_AMAZON_S3_PROPERTY, dataagent.ToXml());
                string ack_msg = this.receiveResponse();

                // parse ack
                RSWinXml.RX_ack ack = new RSWinXml.RX_ack(ack_msg);
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
                if (this.lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                {

                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// updateAmazonS3Property
        /// </summary>
        /// <param name="dataagent"></param>
        /// <param name="accesskey"></param>
        /// <param name="secretkey"></param>
        /// <returns></returns>
        internal int updateAmazonS3Property(RSWinXml.RX_dataagent dataagent, string accesskey, string secretkey)
        {
            // Builds the data agent element around two RX_property children named accessKey and
            // secretKey, each tagged with the numeric value of eRX_platform.dotnet. Unlike most
            // methods, the status lives only in the local ret, and lastEventCode is not updated by
            // this call.
            int ret = 0;
            string membermsg = "";

            membermsg += dataagent.WriteStartElement();


            RSWinXml.RX_property property_accesskey = new RSWinXml.RX_property();
            // Property names are sent as literal strings, so they must match exactly what the
            // receiving side reads, including case.
            property_accesskey.P_name = "accessKey";
            property_accesskey.P_value = accesskey;
            property_accesskey.P_platform = (int)RSWinXml.eRX_platform.dotnet;
            membermsg += property_accesskey.ToXml();

            RSWinXml.RX_property property_secretkey = new RSWinXml.RX_property();
            property_secretkey.P_name = "secretKey";
            property_secretkey.P_value = secretkey;
            property_secretkey.P_platform = (int)RSWinXml.eRX_platform.dotnet;
            membermsg += property_secretkey.ToXml();

            membermsg += dataagent.WriteEndElement();

            // A failed send returns its own code before any reply is read, and the ack code, when
            // present, overrides a successful send.
            ret = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_UPDATE_AMAZON_S3_PROPERTY, membermsg);
            if (ret != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return ret;

            string ack_msg = this.receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(ack_msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                ret = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (ret != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return ret;
            }
            return ret;
        }

        public int startRestoreFromFTPServer(RSWinXml.RX_dataagent dataagent, string requestXml)
        {
            this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_RESTORE_FTP_SERVER, dataagent.WriteStartElement() + requestXml + dataagent.WriteEndElement());
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return this.lastEventCode;

            string msg = this.receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return this.lastEventCode;
            }
            return this.lastEventCode;
        }

        /// <summary>
        /// Same shape as browseAmazonS3Bucket but with only a bucketname attribute and no
        /// browse_id. The send result is not checked and non-empty replies are always parsed.
        /// </summary>
        public List<RSWinXml.RX_fspath> browseFTPServerBucket(RSWinXml.RX_dataagent dataagent, string bucketname)
        {
            RSWinXml.RX_ftpserver_bucket_browse ftpserver_bucket_browse = new RSWinXml.RX_ftpserver_bucket_browse();
            ftpserver_bucket_browse.SetAttribute(RSWinXml.RX_ftpserver_bucket_browse.AttributeKey.bucketname.ToString(), bucketname);
            this.lastEventCode = sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_BROWSE_FTP_SERVER_BUCKET, dataagent.WriteStartElement() + ftpserver_bucket_browse.ToXml() + dataagent.WriteEndElement());
            string temp = receiveResponse();


            if (!string.IsNullOrEmpty(temp))
            {
                return RSWinXml.RX_fspath.fromXml2List(temp);
            }
            return null;
        }

        /// <summary>
        /// Dataset backup listing with the FTP message ID. An empty or null reply gives null, and
        /// lastEventCode holds only the send outcome.
        /// </summary>
        public List<RSWinXml.RX_fspath> getFTPServerBackups(RSWinXml.RX_dataagent dataagent, RSWinXml.RX_dataset dataset)
        {
            this.lastEventCode = sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_GET_FTP_SERVER_BUCKETS, dataagent.WriteStartElement() + dataset.ToXml() + dataagent.WriteEndElement());
            string temp = receiveResponse();

            if (!string.IsNullOrEmpty(temp))
            {
                return RSWinXml.RX_fspath.fromXml2List(temp);
            }
            return null;
        }

        /// <summary>
        /// getFTPServerProperty
        /// </summary>
        /// <param name="dataagent"></param>
        /// <returns></returns>
        public bool getFTPServerProperty(RSWinXml.RX_dataagent dataagent)
        {
            // True only when the ack code is success. Exceptions, including a reply with no code
            // attribute, are swallowed and yield false.
            try
            {
                this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_GET_FTP_SERVER_PROPERTY, dataagent.ToXml());
                string ack_msg = this.receiveResponse();

                // parse ack
                RSWinXml.RX_ack ack = new RSWinXml.RX_ack(ack_msg);
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
                if (this.lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                {

                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// updateFTPServerProperty
        /// </summary>
        /// <param name="dataagent"></param>
        /// <param name="lst_properties"></param>
        /// <returns></returns>
        internal int updateFTPServerProperty(RSWinXml.RX_dataagent dataagent, List<RSWinXml.RX_property> lst_properties)
        {
            // Each caller-supplied property is serialized in list order between the data agent
            // tags. A null list sends just the empty data agent element. The result is kept in
            // ret, and lastEventCode is left untouched.
            int ret = 0;
            string membermsg = "";

            membermsg += dataagent.WriteStartElement();
            if (lst_properties != null)
            {
                foreach (RSWinXml.RX_property lsto in lst_properties)
                {
                    membermsg += lsto.ToXml();
                }
            }
            membermsg += dataagent.WriteEndElement();

            // The message ID is EVENT_V_AGENT_UPDATE_FTP_PROPERTY. Its naming differs from the
            // other update IDs, so it is easy to mistype when adding a similar call.
            ret = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_UPDATE_FTP_PROPERTY, membermsg);
            if (ret != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return ret;

            string ack_msg = this.receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(ack_msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                ret = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (ret != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return ret;
            }
            return ret;

        }

        /// <summary>
        /// Same flow as startLocalBackup, sent with the EVENT_V_AGENT_RESTORE_WINDOWS_AZURE message
        /// ID.
        /// </summary>
        public int startRestoreFromWindowsAzure(RSWinXml.RX_dataagent dataagent, string requestXml)
        {
            this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_RESTORE_WINDOWS_AZURE, dataagent.WriteStartElement() + requestXml + dataagent.WriteEndElement());
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return this.lastEventCode;

            string msg = this.receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return this.lastEventCode;
            }
            return this.lastEventCode;
        }

        /// <summary>
        /// The request carries a single container attribute rather than a bucket name. The send
        /// result is not checked, a non-empty reply is parsed into RX_fspath entries, and an empty
        /// reply gives null.
        /// </summary>
        public List<RSWinXml.RX_fspath> browseWindowsAzureContainer(RSWinXml.RX_dataagent dataagent, string containername)
        {
            RSWinXml.RX_windowsazure_container_browse windowsazure_container_browse = new RSWinXml.RX_windowsazure_container_browse();

            // set attribute
            windowsazure_container_browse.SetAttribute(RSWinXml.RX_windowsazure_container_browse.AttributeKey.container.ToString(), containername);
            this.lastEventCode = sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_BROWSE_WINDOWS_AZURE_CONTAINER, dataagent.WriteStartElement() + windowsazure_container_browse.ToXml() + dataagent.WriteEndElement());
            string temp = receiveResponse();


            if (!string.IsNullOrEmpty(temp))
            {
                return RSWinXml.RX_fspath.fromXml2List(temp);
            }
            return null;
        }

        /// <summary>
        /// Lists backups for the serialized dataset. The same empty-reply-to-null rule applies.
        /// </summary>
        public List<RSWinXml.RX_fspath> getWindowsAzureBackups(RSWinXml.RX_dataagent dataagent, RSWinXml.RX_dataset dataset)
        {
            this.lastEventCode = sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_GET_WINDOWS_AZURE_CONTAINERS, dataagent.WriteStartElement() + dataset.ToXml() + dataagent.WriteEndElement());
            string temp = receiveResponse();

            if (!string.IsNullOrEmpty(temp))
            {
                return RSWinXml.RX_fspath.fromXml2List(temp);
            }
            return null;
        }

        /// <summary>
        /// getWindowsAzureProperty
        /// </summary>
        /// <param name="dataagent"></param>
        /// <returns></returns>
        public bool getWindowsAzureProperty(RSWinXml.RX_dataagent dataagent)
        {
            // Sends the full data agent XML and reports success as a bool. Any exception in
            // sending, receiving or parsing yields false.
            try
            {
                this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_GET_WINDOWS_AZURE_PROPERTY, dataagent.ToXml());
                string ack_msg = this.receiveResponse();

                // parse ack
                RSWinXml.RX_ack ack = new RSWinXml.RX_ack(ack_msg);
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
                if (this.lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// updateWindowsAzureProperty
        /// </summary>
        /// <param name="dataagent"></param>
        /// <param name="protocol"></param>
        /// <param name="accountname"></param>
        /// <param name="accountkey"></param>
        /// <returns></returns>
        internal int updateWindowsAzureProperty(RSWinXml.RX_dataagent dataagent, string protocol, string accountname, string accountkey)
        {
            // Three properties named protocol, accountname and accountkey are added in that order,
            // each tagged with the dotnet platform value. The result is kept only in ret, and
            // lastEventCode is not set.
            int ret = 0;
            string membermsg = "";

            membermsg += dataagent.WriteStartElement();

            RSWinXml.RX_property property_protocol = new RSWinXml.RX_property();
            property_protocol.P_name = "protocol";
            property_protocol.P_value = protocol;
            property_protocol.P_platform = (int)RSWinXml.eRX_platform.dotnet;
            membermsg += property_protocol.ToXml();

            RSWinXml.RX_property property_accountname = new RSWinXml.RX_property();
            property_accountname.P_name = "accountname";
            property_accountname.P_value = accountname;
            property_accountname.P_platform = (int)RSWinXml.eRX_platform.dotnet;
            membermsg += property_accountname.ToXml();

            RSWinXml.RX_property property_accountkey = new RSWinXml.RX_property();
            property_accountkey.P_name = "accountkey";
            property_accountkey.P_value = accountkey;
            property_accountkey.P_platform = (int)RSWinXml.eRX_platform.dotnet;
            membermsg += property_accountkey.ToXml();

            membermsg += dataagent.WriteEndElement();

            ret = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_UPDATE_WINDOWS_AZURE_PROPERTY, membermsg);
            if (ret != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return ret;

            string ack_msg = this.receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(ack_msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                ret = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (ret != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return ret;
            }
            return ret;

        }

        /// <summary>
        /// Same flow as startLocalBackup, sent with the EVENT_V_AGENT_RESTORE_ALIYUN message ID.
        /// </summary>
        public int startRestoreFromAliYun(RSWinXml.RX_dataagent dataagent, string requestXml)
        {
            this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_RESTORE_ALIYUN, dataagent.WriteStartElement() + requestXml + dataagent.WriteEndElement());
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return this.lastEventCode;

            string msg = this.receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return this.lastEventCode;
            }
            return this.lastEventCode;
        }

        /// <summary>
        /// Carries browse_id and bucketname like the S3 browse. The send result is not checked and
        /// any non-empty reply is parsed.
        /// </summary>
        public List<RSWinXml.RX_fspath> browseAliYunBucket(RSWinXml.RX_dataagent dataagent, string browse_id, string bucketname)
        {
            RSWinXml.RX_aliyun_bucket_browse aliyun_bucket_browse = new RSWinXml.RX_aliyun_bucket_browse();

            // set attribute
            aliyun_bucket_browse.SetAttribute(RSWinXml.RX_aliyun_bucket_browse.AttributeKey.browse_id.ToString(), browse_id);
            aliyun_bucket_browse.SetAttribute(RSWinXml.RX_aliyun_bucket_browse.AttributeKey.bucketname.ToString(), bucketname);

            this.lastEventCode = sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_BROWSE_ALIYUN_BUCKET, dataagent.WriteStartElement() + aliyun_bucket_browse.ToXml() + dataagent.WriteEndElement());
            string temp = receiveResponse();


            if (!string.IsNullOrEmpty(temp))
            {
                return RSWinXml.RX_fspath.fromXml2List(temp);
            }
            return null;
        }

        /// <summary>
        /// Backup listing for the serialized dataset. An empty or null reply gives null.
        /// </summary>
        public List<RSWinXml.RX_fspath> getAliYunBackups(RSWinXml.RX_dataagent dataagent, RSWinXml.RX_dataset dataset)
        {
            this.lastEventCode = sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_GET_ALIYUN_BUCKETS, dataagent.WriteStartElement() + dataset.ToXml() + dataagent.WriteEndElement());
            string temp = receiveResponse();

            if (!string.IsNullOrEmpty(temp))
            {
                return RSWinXml.RX_fspath.fromXml2List(temp);
            }
            return null;
        }

        /// <summary>
        /// getAliYunProperty
        /// </summary>
        /// <param name="dataagent"></param>
        /// <returns></returns>
        public bool getAliYunProperty(RSWinXml.RX_dataagent dataagent)
        {
            // Returns true only on a success ack code. A missing code attribute throws inside the
            // try and becomes false.
            try
            {
                this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_GET_ALIYUN_PROPERTY, dataagent.ToXml());
                string ack_msg = this.receiveResponse();

                // parse ack
                RSWinXml.RX_ack ack = new RSWinXml.RX_ack(ack_msg);
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
                if (this.lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                {

                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// updateAliYunProperty
        /// </summary>
        /// <param name="dataagent"></param>
        /// <param name="accessid"></param>
        /// <param name="accesskey"></param>
        /// <returns></returns>
        internal int updateAliYunProperty(RSWinXml.RX_dataagent dataagent, string accessid, string accesskey)
        {
            // Two properties are sent, named accessid and accesskey. The local variable names are
            // reused from the S3 method and do not match the property names. The result is kept in
            // ret only.
            int ret = 0;
            string membermsg = "";

            membermsg += dataagent.WriteStartElement();

            RSWinXml.RX_property property_accesskey = new RSWinXml.RX_property();
            property_accesskey.P_name = "accessid";
            property_accesskey.P_value = accessid;
            property_accesskey.P_platform = (int)RSWinXml.eRX_platform.dotnet;
            membermsg += property_accesskey.ToXml();

            RSWinXml.RX_property property_secretkey = new RSWinXml.RX_property();
            property_secretkey.P_name = "accesskey";
            property_secretkey.P_value = accesskey;
            property_secretkey.P_platform = (int)RSWinXml.eRX_platform.dotnet;
            membermsg += property_secretkey.ToXml();

            membermsg += dataagent.WriteEndElement();

            ret = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_UPDATE_ALIYUN_PROPERTY, membermsg);
            if (ret != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return ret;

            string ack_msg = this.receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(ack_msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                ret = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (ret != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// Sends a console restart request carrying the target dataagent_id and the current user
        /// ID. The result is the send code on send failure, else the ack code when the ack has one.
        /// </summary>
        internal int restartDataAgent(string dataagent_id)
        {
            RSWinXml.RX_console_dataagent_service_restart request = new RSWinXml.RX_console_dataagent_service_restart();
            request.SetAttribute(RSWinXml.RX_console_dataagent_service_restart.AttributeKey.dataagent_id.ToString(), dataagent_id);
            request.SetAttribute(RSWinXml.RX_console_dataagent_service_restart.AttributeKey.userid.ToString(), Program.getUserID());

            this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENT_SERVICE_RESTART, request.ToXml());
            if (this.lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return this.lastEventCode;

            string ack_msg = this.receiveResponse();
            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(ack_msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (this.lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return this.lastEventCode;
            }
            return this.lastEventCode;
        }

        /// <summary>
        /// Fetches the agent's properties and merges two views of the same reply into one sorted
        /// list. Typed RX_dataagentproperty entries come first, and plain RX_property entries are
        /// added only for names not already present.
        /// </summary>
        internal int getDataAgentProperty(string dataagent_id, out List<RSWinXml.RX_dataagentproperty> lst_dataagentproperty)
        {
            // The out list is created before any request, so every early return leaves the caller
            // a non-null, empty list rather than null.
            lst_dataagentproperty = new List<RSWinXml.RX_dataagentproperty>();

            List<RSWinXml.RX_property> lst_property = null;
            Dictionary<string, RSWinXml.RX_dataagentproperty> merge_properties = null;

            RSWinXml.RX_console_property_get request = new RSWinXml.RX_console_property_get();
            request.SetAttribute(RSWinXml.RX_console_property_get.AttributeKey.dataagent_id.ToString(), dataagent_id);
            // The platform filter is sent as the decimal string of the eRX_platform.dotnet enum
            // value.
            request.SetAttribute(RSWinXml.RX_console_property_get.AttributeKey.platform.ToString(), Convert.ToString((int)RSWinXml.eRX_platform.dotnet));

            this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENT_PROPERTY_GET, request.ToXml());
            if (this.lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return this.lastEventCode;

            string ack_msg = this.receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(ack_msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (this.lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return this.lastEventCode;
            }

            // The typed entries come back keyed by property name. A null result becomes an empty
            // dictionary so the merge below can always call ContainsKey and Add.
            merge_properties = RSWinXml.RX_dataagentproperty.fromXml2List(ack_msg);
            if (merge_properties == null)
            {
                merge_properties = new Dictionary<string, RSWinXml.RX_dataagentproperty>();
            }

            lst_property = RSWinXml.RX_property.fromXml2List(ack_msg);
            if (lst_property != null)
            {
                for (int i = 0; i < lst_property.Count; i++)
                {
                    // A name already in the dictionary keeps its typed entry, and the plain
                    // property's value is dropped. Among plain properties with a repeated name,
                    // the first one seen wins, because it is added before the later ones are
                    // checked.
                    if (!merge_properties.ContainsKey(lst_property[i].P_name))
                    {
                        RSWinXml.RX_dataagentproperty dataagentproperty = new RSWinXml.RX_dataagentproperty();
                        // Plain properties carry no agent ID of their own, so the requested
                        // dataagent_id is stamped onto each converted entry.
                        dataagentproperty.P_dataagent_id = dataagent_id;
                        dataagentproperty.P_name = lst_property[i].P_name;
                        dataagentproperty.P_value = lst_property[i].P_value;
                        merge_properties.Add(lst_property[i].P_name, dataagentproperty);
                    }
                }
            }
            lst_dataagentproperty = new List<RSWinXml.RX_dataagentproperty>(merge_properties.Values);
            // Sorts the merged values with PropertySort, which orders them by descending name and
            // then descending value.
            lst_dataagentproperty.Sort(PropertySort);

            return this.lastEventCode;
        }

        /// <summary>
        /// The parameters arrive in the order (y, x), so the comparison x versus y reverses the
        /// usual direction. For names alpha and beta, Sort passes (alpha, beta),
        /// "beta".CompareTo("alpha") is positive, and beta is placed first. Null entries compare
        /// after any non-null entry, and two nulls compare equal.
        /// </summary>
        private static int PropertySort(RSWinXml.RX_dataagentproperty y, RSWinXml.RX_dataagentproperty x)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                return -1;
            }
            if (y == null)
            {
                return 1;
            }
            int value = x.P_name.CompareTo(y.P_name);
            if (value != 0)
            {
                return value;
            }
            // Ties on name fall back to value, also in descending order. P_value is compared
            // directly, so both values are expected to be non-null when names match.
            return x.P_value.CompareTo(y.P_value);
        }

        /// <summary>
        /// Wraps each property in the console property update element, in list order, with a null
        /// list sending an empty element. It then applies the usual send code and ack code rule,
        /// storing the result in lastEventCode.
        /// </summary>
        public int updateDataAgentProperty(string dataagent_id, List<RSWinXml.RX_property> lst)
        {
            RSWinXml.RX_console_property_update request = new RSWinXml.RX_console_property_update();
            request.SetAttribute(RSWinXml.RX_console_property_update.AttributeKey.dataagent_id.ToString(), dataagent_id);

            string a = request.WriteStartElement();
            if (lst != null)
            {
                for (int i = 0; i < lst.Count; i++)
                {
                    a += lst[i].ToXml();
                }
            }
            a += request.WriteEndElement();

            this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENT_PROPERTY_UPDATE, a);
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return this.lastEventCode;

            string ack_msg = this.receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(ack_msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return this.lastEventCode;
            }
            return this.lastEventCode;
        }

        /// <summary>
        /// Returns the raw reply XML for the agent's type list, or null on a failed send or a
        /// non-success ack code. On success, the reply's errmsg attribute is copied into
        /// lastEventMessage for the caller.
        /// </summary>
        internal string getAgentTypeList(string dataagent_id)
        {
            string msg = null;
            RSWinXml.RX_console_agenttype_list_get RX_console_agenttype_list_get = new RSWinXml.RX_console_agenttype_list_get();
            RX_console_agenttype_list_get.SetAttribute(RSWinXml.RX_console_agenttype_list_get.AttributeKey.dataagent_id.ToString(), dataagent_id);
            this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENTTYPE_LIST_GET, RX_console_agenttype_list_get.ToXml());

            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return null;

            msg = this.receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return null;
            }
            // The reply text is parsed a second time, as the request element type, solely to read
            // its errmsg attribute.
            RSWinXml.RX_console_agenttype_list_get temp = new RSWinXml.RX_console_agenttype_list_get(msg);
            lastEventMessage = temp.GetAttribute(RSWinXml.RX_console_agenttype_list_get.AttributeKey.errmsg.ToString());
            return msg;
        }

        /// <summary>
        /// browseLocalBackup
        /// </summary>
        /// <param name="dataagent"></param>
        /// <param name="dataset_id"></param>
        /// <param name="backuptimestamp"></param>
        /// <returns></returns>
        public List<RSWinXml.RX_fspath> browseLocalBackup(RSWinXml.RX_dataagent dataagent, string dataset_id, string backuptimestamp)
        {
            // Unlike the other browse calls, this one checks both the send result and the ack
            // code, returning null on either failure. The reply is parsed as RX_fspath entries
            // only after both pass.
            RSWinXml.RX_local_backup_browse local_backup_browse = new RSWinXml.RX_local_backup_browse();

            // set attribute
            local_backup_browse.SetAttribute(RSWinXml.RX_local_backup_browse.AttributeKey.dataset_id.ToString(), dataset_id);
            local_backup_browse.SetAttribute(RSWinXml.RX_local_backup_browse.AttributeKey.backuptimestamp.ToString(), backuptimestamp);
            string browseResult = null;
            this.lastEventCode = sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_BROWSE_LOCAL_BACKUP, dataagent.WriteStartElement() + local_backup_browse.ToXml() + dataagent.WriteEndElement());

            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return null;

            browseResult = receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(browseResult);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return null;
            }

            // backups stays null and is returned only when the reply is empty. A non-empty reply
            // returns the parsed list directly.
            List<RSWinXml.RX_fspath> backups = null;
            if (!string.IsNullOrEmpty(browseResult))
            {
                return RSWinXml.RX_fspath.fromXml2List(browseResult);
            }
            return backups;
        }

        /// <summary>
        /// getLocalBackups
        /// </summary>
        /// <param name="dataagent"></param>
        /// <param name="dataset"></param>
        /// <returns></returns>
        public List<RSWinXml.RX_fspath> getLocalBackups(RSWinXml.RX_dataagent dataagent, RSWinXml.RX_dataset dataset)
        {
            // Asks for the dataset's local backups, returning null on a failed send or a
            // non-success ack code. Otherwise the reply is parsed into RX_fspath entries.
            string browseResult = null;

            this.lastEventCode = sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_GET_LOCAL_BACKUPS, dataagent.WriteStartElement() + dataset.ToXml() + dataagent.WriteEndElement());
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return null;

            browseResult = receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(browseResult);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return null;
            }

            // The errmsg attribute is read through the RX_console_agenttype_list_get wrapper, as
            // in getAgentTypeList, and stored in lastEventMessage before the list is parsed.
            RSWinXml.RX_console_agenttype_list_get temp = new RSWinXml.RX_console_agenttype_list_get(browseResult);
            lastEventMessage = temp.GetAttribute(RSWinXml.RX_console_agenttype_list_get.AttributeKey.errmsg.ToString());

            List<RSWinXml.RX_fspath> backups = null;
            if (!string.IsNullOrEmpty(browseResult))
            {
                return RSWinXml.RX_fspath.fromXml2List(browseResult);
            }
            return backups;
        }

        /// <summary>
        /// Returns the raw agent list XML, consulting RSCaching first. Only a reply that passes
        /// both the send check and the ack code check is cached, so errors are always refetched.
        /// </summary>
        internal string getDataAgentList(string dataagent_id, string dataserver_id)
        {
            // The key combines the node name with both IDs. Agent 12 and server 3 give NodeName +
            // ";da=12;ds=3". A null ID concatenates as empty text, giving ";da=12;ds=".
            string cacheKey = RSWinXml.RX_console_dataagent_list_get.NodeName + ";da=" + dataagent_id + ";ds=" + dataserver_id;
            string msg = null;
            // A cache hit returns immediately and leaves lastEventCode and lastEventMessage from
            // the previous call unchanged.
            msg = RSCaching.get(RSCaching.CacheKey_Header_DataAgent, cacheKey);
            if (msg != null)
            {
                return msg;
            }

            RSWinXml.RX_console_dataagent_list_get RX_console_dataagent_list_get = new RSWinXml.RX_console_dataagent_list_get();
            RX_console_dataagent_list_get.SetAttribute(RSWinXml.RX_console_dataagent_list_get.AttributeKey.dataagent_id.ToString(), dataagent_id);
            RX_console_dataagent_list_get.SetAttribute(RSWinXml.RX_console_dataagent_list_get.AttributeKey.dataserver_id.ToString(), dataserver_id);
            // appendVDS is "1" when no agent ID is given and "0" when one is. The value is the
            // literal string, not a boolean.
            if (string.IsNullOrEmpty(dataagent_id))
            {
                RX_console_dataagent_list_get.SetAttribute(RSWinXml.RX_console_dataagent_list_get.AttributeKey.appendVDS.ToString(), "1");
            }
            else
            {
                RX_console_dataagent_list_get.SetAttribute(RSWinXml.RX_console_dataagent_list_get.AttributeKey.appendVDS.ToString(), "0");
            }
            this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENT_LIST_GET, RX_console_dataagent_list_get.ToXml());
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return null;


            msg = this.receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return null;
            }
            RSWinXml.RX_console_dataagent_list_get temp = new RSWinXml.RX_console_dataagent_list_get(msg);
            lastEventMessage = temp.GetAttribute(RSWinXml.RX_console_dataagent_list_get.AttributeKey.errmsg.ToString());
            // Stores the raw reply under the data-agent header. The mutating methods below pass
            // that same header to RSCaching.remove after a successful change.
            RSCaching.add(RSCaching.CacheKey_Header_DataAgent, cacheKey, msg);
            return msg;
        }

        /// <summary>
        /// Pool-scoped agent list cached under a ";dap=" key. Because the key pattern differs, it
        /// never collides with the per-agent keys. No appendVDS attribute is sent in this variant.
        /// </summary>
        internal string getDataAgentList(string dataagentpool_id)
        {
            string cacheKey = RSWinXml.RX_console_dataagent_list_get.NodeName + ";dap=" + dataagentpool_id;
            string msg = null;
            msg = RSCaching.get(RSCaching.CacheKey_Header_DataAgent, cacheKey);
            if (msg != null)
            {
                return msg;
            }
            RSWinXml.RX_console_dataagent_list_get RX_console_dataagent_list_get = new RSWinXml.RX_console_dataagent_list_get();
            RX_console_dataagent_list_get.SetAttribute(RSWinXml.RX_console_dataagent_list_get.AttributeKey.dataagentpool_id.ToString(), dataagentpool_id);
            this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENT_LIST_GET, RX_console_dataagent_list_get.ToXml());
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return null;

            msg = this.receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return null;
            }
            RSWinXml.RX_console_dataagent_list_get temp = new RSWinXml.RX_console_dataagent_list_get(msg);
            lastEventMessage = temp.GetAttribute(RSWinXml.RX_console_dataagent_list_get.AttributeKey.errmsg.ToString());
            RSCaching.add(RSCaching.CacheKey_Header_DataAgent, cacheKey, msg);
            return msg;
        }

        internal RSWinXml.RX_dataagent getDataAgent(string dataagent_id)
        {
            // The key ends with the literal text ";ds=null". getDataAgentList builds ";ds=" for a
            // null dataserver_id, so the two methods do not share cache entries.
            string cacheKey = RSWinXml.RX_console_dataagent_list_get.NodeName + ";da=" + dataagent_id + ";ds=null";
            string msg = null;
            msg = RSCaching.get(RSCaching.CacheKey_Header_DataAgent, cacheKey);
            if (msg != null)
            {
                // A cached reply is parsed again into a new RX_dataagent on every hit, so callers
                // get a fresh object each time.
                return new RSWinXml.RX_dataagent(msg);
            }

            RSWinXml.RX_console_dataagent_list_get RX_console_dataagent_list_get = new RSWinXml.RX_console_dataagent_list_get();
            RX_console_dataagent_list_get.SetAttribute(RSWinXml.RX_console_dataagent_list_get.AttributeKey.dataagent_id.ToString(), dataagent_id);
            // The appendVDS choice matches getDataAgentList. No dataserver_id attribute is set in
            // this lookup.
            if (string.IsNullOrEmpty(dataagent_id))
            {
                RX_console_dataagent_list_get.SetAttribute(RSWinXml.RX_console_dataagent_list_get.AttributeKey.appendVDS.ToString(), "1");
            }
            else
            {
                RX_console_dataagent_list_get.SetAttribute(RSWinXml.RX_console_dataagent_list_get.AttributeKey.appendVDS.ToString(), "0");
            }
            this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENT_LIST_GET, RX_console_dataagent_list_get.ToXml());
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return null;

            msg = this.receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return null;
            }
            RSWinXml.RX_console_dataagent_list_get temp = new RSWinXml.RX_console_dataagent_list_get(msg);
            lastEventMessage = temp.GetAttribute(RSWinXml.RX_console_dataagent_list_get.AttributeKey.errmsg.ToString());
            RSCaching.add(RSCaching.CacheKey_Header_DataAgent, cacheKey, msg);
            // Returns null on any failure before this point. On success, the raw reply is cached
            // and then parsed into the returned RX_dataagent.
            return new RSWinXml.RX_dataagent(msg);
        }

        /// <summary>
        /// Sends the whole agent element and waits for the ack through sendAndReceiveAck. After
        /// success it evicts the data-agent cache header, so the next list or lookup call goes back
        /// to the server.
        /// </summary>
        internal int uninstallDataAgent(RSWinXml.RX_dataagent dataagent)
        {
            this.lastEventCode = this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENT_UNINSTALL, dataagent.ToXml());
            if (lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                RSCaching.remove(RSCaching.CacheKey_Header_DataAgent);
            }
            return this.lastEventCode;
        }

        /// <summary>
        /// Attach request with the same success-then-evict rule as uninstallDataAgent, so the
        /// cached lists stay in step with the change.
        /// </summary>
        internal int attachDataAgent(RSWinXml.RX_dataagent dataagent)
        {
            this.lastEventCode = this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENT_ATTACH, dataagent.ToXml());
            if (lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                RSCaching.remove(RSCaching.CacheKey_Header_DataAgent);
            }
            return this.lastEventCode;
        }

        /// <summary>
        /// Detach request. The data-agent cache header is evicted only when the ack code is
        /// success.
        /// </summary>
        internal int detachDataAgent(RSWinXml.RX_dataagent dataagent)
        {
            this.lastEventCode = this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENT_DETACH, dataagent.ToXml());
            if (lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                RSCaching.remove(RSCaching.CacheKey_Header_DataAgent);
            }
            return this.lastEventCode;
        }

        /// <summary>
        /// Enable request. After success the cached lists are dropped, so they reflect the new
        /// state on the next fetch.
        /// </summary>
        internal int enableDataAgent(RSWinXml.RX_dataagent dataagent)
        {
            this.lastEventCode = this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENT_ENABLE, dataagent.ToXml());
            if (lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                RSCaching.remove(RSCaching.CacheKey_Header_DataAgent);
            }
            return this.lastEventCode;
        }

        /// <summary>
        /// Disable request with the same evict-on-success behaviour as the other agent state
        /// changes.
        /// </summary>
        internal int disableDataAgent(RSWinXml.RX_dataagent dataagent)
        {
            this.lastEventCode = this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENT_DISABLE, dataagent.ToXml());
            if (lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                RSCaching.remove(RSCaching.CacheKey_Header_DataAgent);
            }
            return this.lastEventCode;
        }

        /// <summary>
        /// Builds a new agent element holding only the four given attributes and sends it as an
        /// update. Any other attributes the agent has are not included in the request. gb is sent
        /// as its decimal string.
        /// </summary>
        internal int updateDataAgent(string dataagent_id, string dataagentpool_id, string notes, long gb)
        {
            RSWinXml.RX_dataagent dataagent = new RSWinXml.RX_dataagent();
            dataagent.SetAttribute(RSWinXml.RX_dataagent.AttributeKey.dataagent_id.ToString(), dataagent_id);
            dataagent.SetAttribute(RSWinXml.RX_dataagent.AttributeKey.dataagentpool_id.ToString(), dataagentpool_id);
            // Notes go through RX_base.FormatXml before being stored, whereas the IDs are set as
            // given.
            dataagent.SetAttribute(RSWinXml.RX_dataagent.AttributeKey.notes.ToString(), RSWinXml.RX_base.FormatXml(notes));
            dataagent.SetAttribute(RSWinXml.RX_dataagent.AttributeKey.gb.ToString(), gb.ToString());
            return updateDataAgent(dataagent);
        }

        private int updateDataAgent(RSWinXml.RX_dataagent dataagent)
        {
            // Evicts the data-agent cache header after a successful update, so later lookups see
            // the new notes, pool and gb values.
            this.lastEventCode = this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENT_UPDATE, dataagent.ToXml());
            if (lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                RSCaching.remove(RSCaching.CacheKey_Header_DataAgent);
            }
            return this.lastEventCode;
        }

        /// <summary>
        /// Routing list for one agent, returned as raw XML, or null on a failed send or a
        /// non-success ack code. Its errmsg attribute goes into lastEventMessage. Nothing is
        /// cached.
        /// </summary>
        internal string getDataAgentRoutingList(string dataagent_id)
        {
            RSWinXml.RX_console_dataagentrouting_list_get RX_console_dataagentrouting_list_get = new RSWinXml.RX_console_dataagentrouting_list_get();
            RX_console_dataagentrouting_list_get.SetAttribute(RSWinXml.RX_console_dataagentrouting_list_get.AttributeKey.dataagent_id.ToString(), dataagent_id);

            this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENTROUTING_LIST_GET, RX_console_dataagentrouting_list_get.ToXml());
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return null;

            string temp = this.receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(temp);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return null;
            }

            RSWinXml.RX_console_dataagentrouting_list_get RX_console_dataagentrouting_list_get1 = new RSWinXml.RX_console_dataagentrouting_list_get(temp);
            lastEventMessage = RX_console_dataagentrouting_list_get1.GetAttribute(RSWinXml.RX_console_dataagentrouting_list_get.AttributeKey.errmsg.ToString());
            return temp;
        }

        /// <summary>
        /// Same as getDataAgentRoutingList, but filtered by dataserver_id instead of agent ID.
        /// </summary>
        internal string getDataAgentRoutingListByDataServer(string dataserver_id)
        {
            RSWinXml.RX_console_dataagentrouting_list_get RX_console_dataagentrouting_list_get = new RSWinXml.RX_console_dataagentrouting_list_get();
            RX_console_dataagentrouting_list_get.SetAttribute(RSWinXml.RX_console_dataagentrouting_list_get.AttributeKey.dataserver_id.ToString(), dataserver_id);

            this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENTROUTING_LIST_GET, RX_console_dataagentrouting_list_get.ToXml());
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return null;

            string temp = this.receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(temp);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return null;
            }

            RSWinXml.RX_console_dataagentrouting_list_get RX_console_dataagentrouting_list_get1 = new RSWinXml.RX_console_dataagentrouting_list_get(temp);
            lastEventMessage = RX_console_dataagentrouting_list_get1.GetAttribute(RSWinXml.RX_console_dataagentrouting_list_get.AttributeKey.errmsg.ToString());
            return temp;
        }

        /// <summary>
        /// Nests each routing entry inside the agent element, in list order, with a null or empty
        /// list sending the bare element. The ack code is returned directly and is not stored in
        /// lastEventCode.
        /// </summary>
        internal int updateDataAgentRouting(RSWinXml.RX_dataagent dataagent, List<RSWinXml.RX_dataagentrouting> dataagentroutingList)
        {
            string temp = dataagent.WriteStartElement();
            if (dataagentroutingList != null && dataagentroutingList.Count > 0)
            {
                for (int i = 0; i < dataagentroutingList.Count; i++)
                {
                    temp += dataagentroutingList[i].ToXml();
                }
            }
            temp += dataagent.WriteEndElement();
            return this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENTROUTING_UPDATE, temp);
        }

        /// <summary>
        /// The mirror of updateDataAgentRouting with the server as the outer element and agents as
        /// children. The code is returned without updating lastEventCode.
        /// </summary>
        internal int updateDataAgentRoutingByDataServer(RSWinXml.RX_dataserver dataserver, List<RSWinXml.RX_dataagent> dataagentList)
        {
            string temp = dataserver.WriteStartElement();
            if (dataagentList != null && dataagentList.Count > 0)
            {
                for (int i = 0; i < dataagentList.Count; i++)
                {
                    temp += dataagentList[i].ToXml();
                }
            }
            temp += dataserver.WriteEndElement();
            return this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENTROUTING_UPDATE_BY_DATASERVER, temp);
        }

        /// <summary>
        /// Requests a directory listing from the agent with up to two attempts, sleeping 10 seconds
        /// after each failed attempt. The method returns the last reply text, or the initial empty
        /// string if no reply was ever read. The status of the final attempt is left in
        /// lastEventCode.
        /// </summary>
        internal string getDataAgentFileList(RSWinXml.RX_dataagent dataagent, string parentPath, int depth, bool includeHiddenFiles)
        {
            string temp = "";
            // Trace of the counter: a failed first attempt sets retry to 1 and sleeps, and a
            // second attempt then either breaks on success or sets retry to 2, which ends the
            // loop. The worst case is two sends and about 20 seconds of sleep.
            int retry = 0;
            while (retry < 2)
            {
                try
                {
                    RSWinXml.RX_console_dataagent_file_list_get RX_console_dataagent_file_list_get = new RSWinXml.RX_console_dataagent_file_list_get();
                    // The ID is copied from the agent's dataagent_id attribute. The full agent XML
                    // is also nested inside the request element below.
                    RX_console_dataagent_file_list_get.SetAttribute(RSWinXml.RX_console_dataagent_file_list_get.AttributeKey.dataagent_id.ToString(), dataagent.GetAttribute(RSWinXml.RX_dataagent.AttributeKey.dataagent_id.ToString()));
                    // The path is passed through FormatXml, and depth and the hidden-files flag
                    // are sent as strings, with the flag as "1" or "0".
                    RX_console_dataagent_file_list_get.SetAttribute(RSWinXml.RX_console_dataagent_file_list_get.AttributeKey.parentPath.ToString(), RSWinXml.RX_base.FormatXml(parentPath));
                    RX_console_dataagent_file_list_get.SetAttribute(RSWinXml.RX_console_dataagent_file_list_get.AttributeKey.depth.ToString(), depth.ToString());
                    if (includeHiddenFiles)
                    {
                        RX_console_dataagent_file_list_get.SetAttribute(RSWinXml.RX_console_dataagent_file_list_get.AttributeKey.includeHiddenFiles.ToString(), "1");
                    }
                    else
                    {
                        RX_console_dataagent_file_list_get.SetAttribute(RSWinXml.RX_console_dataagent_file_list_get.AttributeKey.includeHiddenFiles.ToString(), "0");
                    }
                    this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENT_FILE_LIST_GET, RX_console_dataagent_file_list_get.WriteStartElement() + dataagent.ToXml() + RX_console_dataagent_file_list_get.WriteEndElement());
                    if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                    {
                        retry++;
                        // The pause happens before the next attempt and also after the last failed
                        // one, so a call that fails twice still blocks for the full 20 seconds.
                        System.Threading.Thread.Sleep(10000);
                        continue;
                    }
                    temp = this.receiveResponse();

                    // parse ack
                    RSWinXml.RX_ack ack = new RSWinXml.RX_ack(temp);
                    if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
                    {
                        this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
                    }
                    if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                    {
                        retry++;
                        System.Threading.Thread.Sleep(10000);
                        continue;
                    }
                    RSWinXml.RX_console_dataagent_file_list_get RX_console_dataagent_file_list_get1 = new RSWinXml.RX_console_dataagent_file_list_get(temp);
                    lastEventMessage = RX_console_dataagent_file_list_get1.GetAttribute(RSWinXml.RX_console_dataagent_file_list_get.AttributeKey.errmsg.ToString());
                    // For the root listing (empty parentPath), the reply must contain the
                    // RX_fspath node name past position 0. Otherwise it counts as a failed
                    // attempt. A reply starting with that name at index 0 is also treated as
                    // missing.
                    if (string.IsNullOrEmpty(parentPath))
                    {
                        if (string.IsNullOrEmpty(temp) || temp.IndexOf(RSWinXml.RX_fspath.NodeName) <= 0)
                        {
                            retry++;
                            System.Threading.Thread.Sleep(10000); 
                            continue;
                        }
                    }
                    // Any successful reply for a non-empty parentPath is accepted without checking
                    // its content.
                    break;
                }
                catch
                {
                    // Exceptions from building, sending or parsing count as one attempt. temp
                    // keeps whatever was last assigned.
                    retry++;
                    System.Threading.Thread.Sleep(10000);
                    continue;
                }
            }
            return temp;
        }

        /// <summary>
        /// Installs the listed agent types by nesting each RX_agenttype in the agent element. On
        /// success it evicts the Ring cache header rather than the data-agent one.
        /// </summary>
        internal int installAgent(RSWinXml.RX_dataagent dataagent, List<RSWinXml.RX_agenttype> agentTypeList)
        {
            string temp = dataagent.WriteStartElement();
            if (agentTypeList != null && agentTypeList.Count > 0)
            {
                for (int i = 0; i < agentTypeList.Count; i++)
                {
                    temp += agentTypeList[i].ToXml();
                }
            }
            temp += dataagent.WriteEndElement();
            this.lastEventCode = this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENT_INSTALL, temp);
            if (lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                RSCaching.remove(RSCaching.CacheKey_Header_Ring);
            }
            return lastEventCode;     
        }

        /// <summary>
        /// Sends an empty agent element, built from start and end strings with no children, as the
        /// shutdown command, and stores the ack code.
        /// </summary>
        internal int shutdown(RSWinXml.RX_dataagent dataagent)
        {
            string temp = dataagent.WriteStartElement();
            temp += dataagent.WriteEndElement();
            this.lastEventCode = this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_SHUTDOWN, temp);
            return lastEventCode;
        }

        /// <summary>
        /// Requires at least one fs object. A null or empty list returns EVENT_E_FAILURE without
        /// sending anything and leaves lastEventCode unchanged.
        /// </summary>
        internal int purgeIndex(RSWinXml.RX_dataagent dataagent, List<RSWinXml.RX_fsobject> lst_fsobjects)
        {
            string temp = dataagent.WriteStartElement();
            if (lst_fsobjects == null || lst_fsobjects.Count <= 0)
            {
                return TaldeDor.RSMessageDef.eEvent.EVENT_E_FAILURE;
            }

            // Each object is serialized in list order between the agent tags before the single ack
            // round trip.
            for (int i = 0; i < lst_fsobjects.Count; i++)
            {
                temp += lst_fsobjects[i].ToXml();
            }
            temp += dataagent.WriteEndElement();
            this.lastEventCode = this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_PURGE_INDEX, temp);
            return lastEventCode;
        }

        /// <summary>
        /// Probes the agent's host using its P_hostname as the exchangehost attribute. The code
        /// from sendAndReceiveAck is not checked: a further receiveResponse always follows, and its
        /// ack code replaces the stored one.
        /// </summary>
        internal string probeExchangeComponents(RSWinXml.RX_dataagent dataagent, ref List<RSWinXml.RX_excontent> exLst)
        {
            RSWinXml.RX_excontent excontent = new RSWinXml.RX_excontent();
            excontent.SetAttribute(RSWinXml.RX_excontent.AttributeKey.exchangehost.ToString(), dataagent.P_hostname);
            string reqMsg =dataagent.WriteStartElement() + excontent.ToXml() + dataagent.WriteEndElement();
            this.lastEventCode = this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_EXCONTENT_CHECK, reqMsg);
            string exresult = receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(exresult);
            // The second reply must carry a code attribute. int.Parse throws on a missing one, and
            // nothing in this method catches it. The ack's message attribute is copied into
            // lastEventMessage.
            this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            this.lastEventMessage = ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.message.ToString());

            // exLst is replaced only on success. On any other code the caller's list is left as it
            // was passed in.
            if (this.lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                exLst = RSWinXml.RX_excontent.fromXml2List(exresult);
            }
            // The raw reply is returned regardless of the code, so callers can inspect it even on
            // failure.
            return exresult;
        }

        /// <summary>
        /// Server, profile and password each pass through FormatXml before being set as attributes
        /// of the check element. The flow then matches probeExchangeComponents: two replies are
        /// read, and the second one's code decides the result.
        /// </summary>
        internal string probeExchangeMailboxes(RSWinXml.RX_dataagent dataagent, 
            string exchangeServer, 
            string profile,
            string password,
            ref List<RSWinXml.RX_exmbcontent> exLst)
        {
            RSWinXml.RX_console_exmbcontent_check excontent = new RSWinXml.RX_console_exmbcontent_check();
            excontent.SetAttribute(RSWinXml.RX_console_exmbcontent_check.AttributeKey.exchangeserver.ToString(), RSWinXml.RX_base.FormatXml(exchangeServer));
            excontent.SetAttribute(RSWinXml.RX_console_exmbcontent_check.AttributeKey.profile.ToString(), RSWinXml.RX_base.FormatXml(profile));
            excontent.SetAttribute(RSWinXml.RX_console_exmbcontent_check.AttributeKey.password.ToString(), RSWinXml.RX_base.FormatXml(password));
            string reqMsg = dataagent.WriteStartElement() + excontent.ToXml() + dataagent.WriteEndElement();
            this.lastEventCode = this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_EXCB_CONTENT_CHECK, reqMsg);
            string exresult = receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(exresult);
            this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            this.lastEventMessage = ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.message.ToString());

            if (this.lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                // The list is replaced only when the second reply's code is success.
                exLst = RSWinXml.RX_exmbcontent.fromXml2List(exresult);
            }
            return exresult;
        }

        /// <summary>
        /// The request is a bare agent element with no child element. Like the other probes, the
        /// send result is overwritten by the second reply's ack code, and that reply must carry a
        /// code attribute.
        /// </summary>
        internal string probeBMRComponents(RSWinXml.RX_dataagent dataagent,  ref List<RSWinXml.RX_bmrcontent> bmrLst)
        {
            string reqMsg = dataagent.WriteStartElement() +  dataagent.WriteEndElement();
            this.lastEventCode = this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_BMRCONTENT_CHECK, reqMsg);
            string bmrresult = receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(bmrresult);
            this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            this.lastEventMessage = ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.message.ToString());

            if (this.lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                // bmrLst is replaced only on a success code, and the raw reply is returned either
                // way.
                bmrLst = RSWinXml.RX_bmrcontent.fromXml2List(bmrresult);
            }
            return bmrresult;
        }

        /// <summary>
        /// Sends a syscontent child carrying the agent's hostname as sourcehost. It then reads a
        /// second reply whose ack code and message become lastEventCode and lastEventMessage.
        /// </summary>
        internal string probeSystemStateComponents(RSWinXml.RX_dataagent dataagent, ref List<RSWinXml.RX_syscontent> sysLst)
        {
            RSWinXml.RX_syscontent excontent = new RSWinXml.RX_syscontent();
            excontent.SetAttribute(RSWinXml.RX_syscontent.AttributeKey.sourcehost.ToString(), dataagent.P_hostname);
            string reqMsg = dataagent.WriteStartElement() + excontent.ToXml() + dataagent.WriteEndElement();
            this.lastEventCode = this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_SYSTEMSTATE_CHECK, reqMsg);
            string sysresult = receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(sysresult);
            this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            this.lastEventMessage = ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.message.ToString());

            if (this.lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                // sysLst is replaced only on success, so callers should check lastEventCode before
                // trusting it.
                sysLst = RSWinXml.RX_syscontent.fromXml2List(sysresult);
            }
            return sysresult;
        }

        /// <summary>
        /// The caller-built dbcontent is nested as is. The second reply decides success, and
        /// dbfileLst is replaced only on a success code.
        /// </summary>
        internal string getSQLInstance(RSWinXml.RX_dataagent dataagent, RSWinXml.RX_dbcontent dbcontent, ref List<RSWinXml.RX_dbcontent> dbfileLst)
        {
            string reqMsg = dataagent.WriteStartElement() + dbcontent.ToXml() + dataagent.WriteEndElement();
            this.lastEventCode = this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_SQLINSTANCE_CHECK, reqMsg);
            string dbresult = receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(dbresult);
            this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            this.lastEventMessage = ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.message.ToString());

            if (this.lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                dbfileLst = RSWinXml.RX_dbcontent.fromXml2List(dbresult);
            }
            return dbresult;
        }

        /// <summary>
        /// Returns the name attribute of each database entry in the reply. It returns null when the
        /// code is not success or when no entries parse.
        /// </summary>
        public List<string> getSQLDatabases(RSWinXml.RX_dataagent dataagent, string sqlserver, string username, string password)
        {
            RSWinXml.RX_dbcontent dbcontent = new RSWinXml.RX_dbcontent();
            dbcontent.SetAttribute(RSWinXml.RX_dbcontent.AttributeKey.sqlserver.ToString(), sqlserver);
            // Credentials are sent only when a username is given. With an empty username the
            // password argument is ignored and neither attribute is set.
            if (!string.IsNullOrEmpty(username))
            {
                dbcontent.SetAttribute(RSWinXml.RX_dbcontent.AttributeKey.username.ToString(), username);
                dbcontent.SetAttribute(RSWinXml.RX_dbcontent.AttributeKey.password.ToString(), password);
            }
            string reqMsg = dataagent.WriteStartElement() + dbcontent.ToXml() + dataagent.WriteEndElement();
            this.lastEventCode = this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_SQLDATABASES_CHECK, reqMsg);
            string dbresult = receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(dbresult);
            this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            this.lastEventMessage = ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.message.ToString());

            if (this.lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                List<RSWinXml.RX_dbcontent> dbfileLst = RSWinXml.RX_dbcontent.fromXml2List(dbresult);
                if (dbfileLst != null)
                {
                    List<string> databases = new List<string>();
                    foreach (RSWinXml.RX_dbcontent lsto in dbfileLst)
                    {
                        // Names are added in reply order. An entry without a name attribute
                        // contributes whatever GetAttribute returns for a missing key.
                        databases.Add(lsto.GetAttribute(RSWinXml.RX_dbcontent.AttributeKey.name.ToString()));
                    }
                    return databases;
                }
            }
            return null;
        }

        /// <summary>
        /// Same as getSQLDatabases but sent with the MYSQLDATABASES message ID. The server address
        /// still goes into the sqlserver attribute.
        /// </summary>
        public List<string> getMySQLDatabases(RSWinXml.RX_dataagent dataagent,string mysqlserver, string username, string password)
        {
            RSWinXml.RX_dbcontent dbcontent = new RSWinXml.RX_dbcontent();
            dbcontent.SetAttribute(RSWinXml.RX_dbcontent.AttributeKey.sqlserver.ToString(), mysqlserver);
            if (!string.IsNullOrEmpty(username))
            {
                dbcontent.SetAttribute(RSWinXml.RX_dbcontent.AttributeKey.username.ToString(), username);
                dbcontent.SetAttribute(RSWinXml.RX_dbcontent.AttributeKey.password.ToString(), password);
            }
            string reqMsg = dataagent.WriteStartElement() + dbcontent.ToXml() + dataagent.WriteEndElement();
            this.lastEventCode = this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_MYSQLDATABASES_CHECK, reqMsg);
            string dbresult = receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(dbresult);
            this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            this.lastEventMessage = ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.message.ToString());

            if (this.lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                List<RSWinXml.RX_dbcontent> dbfileLst = RSWinXml.RX_dbcontent.fromXml2List(dbresult);
                if (dbfileLst != null)
                {
                    List<string> databases = new List<string>();
                    foreach (RSWinXml.RX_dbcontent lsto in dbfileLst)
                    {
                        databases.Add(lsto.GetAttribute(RSWinXml.RX_dbcontent.AttributeKey.name.ToString()));
                    }
                    return databases;
                }
            }
            return null;
        }

        /// <summary>
        /// Sends every dbcontent entry inside the agent element. On success, both ref lists are
        /// replaced with the entries parsed from the reply.
        /// </summary>
        public int testSQLConnection(RSWinXml.RX_dataagent dataagent, ref List<RSWinXml.RX_dbcontent> dbcontents,
            ref List<RSWinXml.RX_dbcontent_file> dbfileLst)
        {
            string reqMsg = dataagent.WriteStartElement();
            // dbcontents is enumerated without a null check, so a null list cannot be passed here,
            // unlike in the two methods below.
            foreach (RSWinXml.RX_dbcontent lsto in dbcontents)
            {
                reqMsg += lsto.ToXml();
            }
            reqMsg += dataagent.WriteEndElement();
            this.lastEventCode = this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_SQLCONTENT_CHECK, reqMsg);
            // This check returns early when the ack round trip fails, so receiveResponse runs only
            // after a successful acknowledgement.
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return this.lastEventCode;

            string dbresult = receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(dbresult);
            this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            this.lastEventMessage = ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.message.ToString());

            if (this.lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                // Both ref lists are parsed from the same reply text, one as dbcontent entries and
                // one as dbcontent_file entries.
                dbcontents = RSWinXml.RX_dbcontent.fromXml2List(dbresult);
                dbfileLst = RSWinXml.RX_dbcontent_file.fromXml2List(dbresult);
            }
            return this.lastEventCode;
        }

        /// <summary>
        /// Same flow as testSQLConnection with the ORACONTENT message ID. A null dbcontents list is
        /// accepted here and sends a bare agent element.
        /// </summary>
        internal int testOracleConnection(RSWinXml.RX_dataagent dataagent, ref List<RSWinXml.RX_dbcontent> dbcontents,
            ref List<RSWinXml.RX_dbcontent_file> dbfileLst)
        {
            string reqMsg = dataagent.WriteStartElement();
            if (dbcontents != null)
            {
                for (int i = 0; i < dbcontents.Count; i++)
                {
                    reqMsg += dbcontents[i].ToXml();
                }
            }
            reqMsg += dataagent.WriteEndElement();
            this.lastEventCode = this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_ORACONTENT_CHECK, reqMsg);
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return this.lastEventCode;
           
            string dbresult = receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(dbresult);
            this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            this.lastEventMessage = ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.message.ToString());

            if (this.lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                dbcontents = RSWinXml.RX_dbcontent.fromXml2List(dbresult);
                dbfileLst = RSWinXml.RX_dbcontent_file.fromXml2List(dbresult);
            }
            return this.lastEventCode;
        }


        /// <summary>
        /// Same flow as testOracleConnection, using the MYCONTENT message ID. A null list is
        /// tolerated.
        /// </summary>
        internal int testMySQLConnection(RSWinXml.RX_dataagent dataagent, ref List<RSWinXml.RX_dbcontent> dbcontents,
            ref List<RSWinXml.RX_dbcontent_file> dbfileLst)
        {
            string reqMsg = dataagent.WriteStartElement();
            if (dbcontents != null)
            {
                for (int i = 0; i < dbcontents.Count; i++)
                {
                    reqMsg += dbcontents[i].ToXml();
                }
            }
            reqMsg += dataagent.WriteEndElement();
            this.lastEventCode = this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_MYCONTENT_CHECK, reqMsg);
            if (lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return this.lastEventCode;
            
            string dbresult = receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(dbresult);
            this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            this.lastEventMessage = ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.message.ToString());

            if (this.lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                dbcontents = RSWinXml.RX_dbcontent.fromXml2List(dbresult);
                dbfileLst = RSWinXml.RX_dbcontent_file.fromXml2List(dbresult);
            }
            return this.lastEventCode;
        }


        /// <summary>
        /// Sends the retention entries inside the agent element. After success it evicts the Ring
        /// cache header and one data-agent cache key built from the dataset node name and the agent
        /// ID.
        /// </summary>
        internal int updateRetention(RSWinXml.RX_dataagent dataagent, List<RSWinXml.RX_retention> retention_list)
        {
            // An empty, non-null list returns success without sending anything. A null list passes
            // this check and sends a bare agent element. Trace: a list with 0 items leads to an
            // early success, while null skips both loops and the request is still sent.
            if (retention_list != null && retention_list.Count <= 0)
            {
                return TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS;
            }
            string temp = dataagent.WriteStartElement();
            if (retention_list != null && retention_list.Count > 0)
            {
                for (int i = 0; i < retention_list.Count; i++)
                {
                    temp += retention_list[i].ToXml();
                }
            }
            temp += dataagent.WriteEndElement();

            this.lastEventCode = this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_RETENTIONPOLICY_UPDATE, temp);
            if (lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                RSCaching.remove(RSCaching.CacheKey_Header_Ring);
                // Agent 12 gives RX_dataset.NodeName + ";dt=12". Only that one key under the
                // data-agent header is removed, not the whole header.
                string cacheKey = RSWinXml.RX_dataset.NodeName + ";dt=" + dataagent.GetAttribute(RSWinXml.RX_dataagent.AttributeKey.dataagent_id.ToString());
                RSCaching.remove(RSCaching.CacheKey_Header_DataAgent, cacheKey);
            }
            return this.lastEventCode;
        }

        /// <summary>
        /// getLogList
        /// </summary>
        /// <param name="DataAgentID"></param>
        /// <returns></returns>
        public List<RSWinXml.RX_fspath> getLogList(string DataAgentID)
        {
            // Lists the agent's log files, sending the current user ID along with the agent ID. It
            // returns null on a failed send, a non-success ack code or an empty reply.
            RSWinXml.RX_console_dataagent_log_list_get request = new RSWinXml.RX_console_dataagent_log_list_get();
            request.SetAttribute(RSWinXml.RX_console_dataagent_log_list_get.AttributeKey.dataagent_id.ToString(), DataAgentID);
            request.SetAttribute(RSWinXml.RX_console_dataagent_log_list_get.AttributeKey.userid.ToString(), Program.getUserID());

            this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENT_LOG_LIST_GET, request.ToXml());
            if (this.lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return null;
            }

            string msg = this.receiveResponse();

            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (this.lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return null;
            }
            else if (!string.IsNullOrEmpty(msg))
            {
                return RSWinXml.RX_fspath.fromXml2List(msg);
            }
            return null;
        }

        /// <summary>
        /// Streams one log file from the server into a temporary file and returns that file's path.
        /// The path is returned even when the download fails, so the outcome must be read from
        /// lastEventCode.
        /// </summary>
        public string getLogContent(string DataAgentID, string logname)
        {

            RSWinXml.RX_dataagent dataagent = new RSWinXml.RX_dataagent();
            dataagent.SetAttribute(RSWinXml.RX_dataagent.AttributeKey.dataagent_id.ToString(), DataAgentID);

            RSWinConnection.RSConnection connection = null;
            // Path.GetTempPath ends with a directory separator, so agent 7 and log agent.log give
            // a file named "7.agent.log" in the temp directory.
            string downloadedLogFile = Path.GetTempPath() + DataAgentID + "." + logname;
            try
            {

                // FileMode.Create truncates any earlier download of the same log before new chunks
                // are written.
                using (FileStream fs = File.Open(downloadedLogFile, FileMode.Create, FileAccess.ReadWrite))
                {
                    try
                    {
                        RSWinConnection.RSConnectionClient client = new RSWinConnection.RSConnectionClient();
                        connection = client.connect(Program.getCloudHostName(), Program.getCloudPort());

                        RSWinXml.RX_dataagent_log_download request = new RSWinXml.RX_dataagent_log_download();
                        request.SetAttribute(RSWinXml.RX_dataagent_log_download.AttributeKey.dataagent_id.ToString(), DataAgentID);
                        request.SetAttribute(RSWinXml.RX_dataagent_log_download.AttributeKey.logname.ToString(), logname);

                        // The command wraps the download request in the agent element that carries
                        // only the dataagent_id.
                        TaldeDor.RSCommandMessage cmsg = new TaldeDor.RSCommandMessage((ushort)TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENT_LOG_DOWNLOAD, dataagent.WriteStartElement() +
                            request.ToXml() + dataagent.WriteEndElement());
                        connection.sendMessage(cmsg);

                        TaldeDor.RSMessage rmsg = new TaldeDor.RSMessage();
                        connection.readMessage(rmsg);

                        // Reads messages until the server sends EVENT_C_ACK. Each message before
                        // that gets a generic ack back, so the server keeps sending.
                        while (rmsg.getMessageID() != TaldeDor.RSMessageDef.eMessage.EVENT_C_ACK)
                        {
                            // A NULL_MESSAGE ends the loop without a final ack code. lastEventCode
                            // then keeps whatever the loop last set.
                            if (rmsg.getMessageID() == TaldeDor.RSMessageDef.eMessage.NULL_MESSAGE)
                            {
                                break;
                            }

                            // Only log-download messages are written to the file. Other message
                            // IDs are acknowledged and skipped.
                            if (rmsg.getMessageID() == TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_LOG_DOWNLOAD)
                            {
                                fs.Write(rmsg.getBody(), 0, rmsg.getBody().Length);
                            }

                            // Receiving any message marks the transfer as succeeding so far. A
                            // later exception is then converted to EVENT_E_SOCKET_EXCEPTION by the
                            // catch below.
                            this.lastEventCode = TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS;
                            sendGenericAck(connection);
                            cmsg.Clear();
                            connection.readMessage(rmsg);
                        }
                        // The final ack's code becomes the result, replacing the interim success.
                        if (rmsg.getMessageID() == TaldeDor.RSMessageDef.eMessage.EVENT_C_ACK)
                        {
                            TaldeDor.RSCommandMessage temp = rmsg.toRSCommandMessage();
                            RSWinXml.RX_ack ack1 = new RSWinXml.RX_ack(temp.getMessage());
                            this.lastEventCode = int.Parse(ack1.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
                        }

                    }
                    catch (Exception)
                    {
                        // A success code recorded during the transfer becomes
                        // EVENT_E_SOCKET_EXCEPTION. A code that is already an error is left
                        // unchanged.
                        if (this.lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                            this.lastEventCode = TaldeDor.RSMessageDef.eEvent.EVENT_E_SOCKET_EXCEPTION;

                        sendGenericAck(connection);
                    }
                    finally
                    {
                        if (connection != null)
                        {
                            try
                            {
                                connection.close();
                            }
                            catch
                            {
                                //Error in closing, ignore.
                            }
                        }
                        connection = null;
                    }
                }
            }
            catch (Exception)
            {
            }
            // The returned path exists once the open succeeded, but it may hold a partial or empty
            // log if the transfer stopped early.
            return downloadedLogFile;
        }

        /// <summary>
        /// Submits a bulk log download request as one ack round trip. The ack code is returned
        /// without being stored in lastEventCode.
        /// </summary>
        internal int submitDownloadLogs(RSWinXml.RX_console_dataagent_logs_download req)
        {
            return this.sendAndReceiveAck(TaldeDor.RSMessageDef.eMessage.EVENT_C_AGENT_LOGS_DOWNLOAD, req.ToXml());
        }

        /// <summary>
        /// Same streaming loop as getLogContent, keyed by the agent ID and a startdate string,
        /// writing into the caller-chosen file path. The result is lastEventCode rather than a
        /// path.
        /// </summary>
        internal int downloadLogs(RSWinXml.RX_dataagent dataagent,string startdate, string savedlogs)
        {
            RSWinConnection.RSConnection connection = null;
            try
            {
                // An existing file at savedlogs is truncated. If it cannot be opened, the outer
                // catch sets EVENT_E_SOCKET_EXCEPTION.
                using (FileStream fs = File.Open(savedlogs, FileMode.Create, FileAccess.ReadWrite))
                {
                    try
                    {
                        RSWinConnection.RSConnectionClient client = new RSWinConnection.RSConnectionClient();
                        connection = client.connect(Program.getCloudHostName(), Program.getCloudPort());

                        RSWinXml.RX_dataagent_logs_download request = new RSWinXml.RX_dataagent_logs_download();
                        request.SetAttribute(RSWinXml.RX_dataagent_logs_download.AttributeKey.dataagent_id.ToString(), dataagent.GetAttribute(RSWinXml.RX_dataagent.AttributeKey.dataagent_id.ToString()));
                        request.SetAttribute(RSWinXml.RX_dataagent_logs_download.AttributeKey.startdate.ToString(), startdate);

                        TaldeDor.RSCommandMessage cmsg = new TaldeDor.RSCommandMessage((ushort)TaldeDor.RSMessageDef.eMessage.EVENT_C_LOGS_DOWNLOAD, dataagent.WriteStartElement() +
                            request.ToXml() + dataagent.WriteEndElement());
                        connection.sendMessage(cmsg);

                        TaldeDor.RSMessage rmsg = new TaldeDor.RSMessage();
                        connection.readMessage(rmsg);

                        while (rmsg.getMessageID() != TaldeDor.RSMessageDef.eMessage.EVENT_C_ACK)
                        {
                            if (rmsg.getMessageID() == TaldeDor.RSMessageDef.eMessage.NULL_MESSAGE)
                            {
                                break;
                            }

                            // Only EVENT_V_AGENT_LOGS_DOWNLOAD chunks are appended. Every other
                            // non-ack message is still acknowledged.
                            if (rmsg.getMessageID() == TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_LOGS_DOWNLOAD)
                            {
                                fs.Write(rmsg.getBody(), 0, rmsg.getBody().Length);
                            }

                            this.lastEventCode = TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS;
                            sendGenericAck(connection);
                            cmsg.Clear();
                            connection.readMessage(rmsg);
                        }
                        if (rmsg.getMessageID() == TaldeDor.RSMessageDef.eMessage.EVENT_C_ACK)
                        {
                            TaldeDor.RSCommandMessage temp = rmsg.toRSCommandMessage();
                            RSWinXml.RX_ack ack1 = new RSWinXml.RX_ack(temp.getMessage());
                            this.lastEventCode = int.Parse(ack1.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
                        }

                    }
                    catch (Exception)
                    {
                        if (this.lastEventCode == TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                            this.lastEventCode = TaldeDor.RSMessageDef.eEvent.EVENT_E_SOCKET_EXCEPTION;

                        sendGenericAck(connection);
                    }
                    finally
                    {
                        if (connection != null)
                        {
                            try
                            {
                                connection.close();
                            }
                            catch
                            {
                                //Error in closing, ignore.
                            }
                        }
                        connection = null;
                    }
                }
            }
            catch (Exception)
            {
                // Unlike getLogContent, a failure outside the inner try is recorded as
                // EVENT_E_SOCKET_EXCEPTION instead of leaving the old code.
                this.lastEventCode = TaldeDor.RSMessageDef.eEvent.EVENT_E_SOCKET_EXCEPTION;
            }

            return this.lastEventCode;
        }

        /// <summary>
        /// Requests a mount of the backup taken at backuptime for the dataset on this agent.
        /// lst_vds is filled from the reply only on success with a non-empty reply, and stays null
        /// otherwise.
        /// </summary>
        public int mountLocalBackupImage(RSWinXml.RX_dataagent dataagent, string dataset_id, string backuptime, out List<RSWinXml.RX_fspath> lst_vds)
        {
            lst_vds = null;
            RSWinXml.RX_console_dataagent_localbackup_mount request = new RSWinXml.RX_console_dataagent_localbackup_mount();
            // The agent is identified by its P_id property here, not by reading the dataagent_id
            // attribute as other methods do.
            request.SetAttribute(RSWinXml.RX_console_dataagent_localbackup_mount.AttributeKey.dataagent_id.ToString(), dataagent.P_id);
            request.SetAttribute(RSWinXml.RX_console_dataagent_localbackup_mount.AttributeKey.dataset_id.ToString(), dataset_id);
            request.SetAttribute(RSWinXml.RX_console_dataagent_localbackup_mount.AttributeKey.backuptime.ToString(), backuptime);
            request.SetAttribute(RSWinXml.RX_console_dataagent_localbackup_mount.AttributeKey.userid.ToString(), Program.getUserID());

            this.lastEventCode = this.sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_C_LOCALBACKUP_MOUNT, request.ToXml());
            if (this.lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return this.lastEventCode;

            string ack_msg = this.receiveResponse();
            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(ack_msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (this.lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return this.lastEventCode;
            }
            else if (!string.IsNullOrEmpty(ack_msg))
            {
                // Mounted entries come back as RX_fspath items in the same reply as the ack.
                lst_vds = RSWinXml.RX_fspath.fromXml2List(ack_msg);
            }
            return this.lastEventCode;
        }


        /// <summary>
        /// unmount
        /// </summary>
        /// <param name="dataagent"></param>
        /// <param name="lst_fspath"></param>
        /// <returns></returns>
        public int unmountLocalBackupImage(RSWinXml.RX_dataagent dataagent, List<RSWinXml.RX_fspath> lst_fspath)
        {
            // Each path to unmount is serialized inside the agent element. A null list sends a
            // bare agent element. It has the usual send code and ack code rule.
            string membermsg = "";
            if (lst_fspath != null)
            {
                foreach (RSWinXml.RX_fspath n in lst_fspath)
                {
                    membermsg += n.ToXml();
                }
            }
            this.lastEventCode = sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_C_LOCALBACKUP_UNMOUNT, dataagent.WriteStartElement() + membermsg + dataagent.WriteEndElement());
            if (this.lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return this.lastEventCode;

            string ack_msg = this.receiveResponse();
            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(ack_msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (this.lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return this.lastEventCode;
            }
            return this.lastEventCode;
        }

        /// <summary>
        /// Sends a move request with the fscontent element first and the listed paths after it, all
        /// inside the agent element. A null path list sends only the fscontent element.
        /// </summary>
        public int moveFiles(RSWinXml.RX_dataagent dataagent, RSWinXml.RX_fscontent fscontent, List<RSWinXml.RX_fspath> lst_fspath)
        {
            string membermsg = "";
            if (lst_fspath != null)
            {
                foreach (RSWinXml.RX_fspath n in lst_fspath)
                {
                    membermsg += n.ToXml();
                }
            }
            this.lastEventCode = sendRequest(TaldeDor.RSMessageDef.eMessage.EVENT_V_AGENT_FS_MOVE, dataagent.WriteStartElement() + fscontent.ToXml() + membermsg + dataagent.WriteEndElement());
            if (this.lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
                return this.lastEventCode;

            string ack_msg = this.receiveResponse();
            // parse ack
            RSWinXml.RX_ack ack = new RSWinXml.RX_ack(ack_msg);
            if ((ack != null) && (ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()) != null))
            {
                this.lastEventCode = int.Parse(ack.GetAttribute(RSWinXml.RX_ack.AttributeKey.code.ToString()));
            }
            if (this.lastEventCode != TaldeDor.RSMessageDef.eEvent.EVENT_E_SUCCESS)
            {
                return this.lastEventCode;
            }
            return this.lastEventCode;
        }

    }
}
