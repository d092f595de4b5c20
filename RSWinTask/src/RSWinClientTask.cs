/*
 * Client-side task built on the task base that can hold a data agent and answer a host over a
 * connection. Its chunk, fetch and stop-request hooks are virtual and here return false, null or 0
 * until a deriving class replaces them. It sends generic acknowledgements carrying an error code
 * and limits progress reports to one per 15 seconds.
 */
using System;
using TaldeDor;
using RSWinXml;
using RSWinConnection;

namespace RSWinTask
{
    public class RSWinClientTask: RSWinTaskBase
    {
        public const string Platform = "client";

        /// <summary>
        /// Stays null when the task-only constructor is used, so getDataAgent then returns null.
        /// </summary>
        private RSWinXml.RX_dataagent	client = null;

        /// <summary>
        /// Starts at 0, so the first needReportProgress call returns true because the millisecond
        /// Unix timestamp is far above 15000.
        /// </summary>
        private long lastUpdateTime;


        public RSWinClientTask(RSWinXml.RX_task task)
            : base(task)
        {
            client = null;
        }

        public RSWinClientTask(RSWinXml.RX_dataagent client, RSWinXml.RX_task task)
            : base(task)
        {
            this.client = client;
        }

        //
        // Virtual base functions: instantiated in the deriving class.
        //
        public virtual Boolean hasAllChunksFetched()
        {
            return false;
        }

        public virtual RSWinXml.RX_dataagent getDataAgent()
        {
            return client;
        }

        public virtual RSWinXml.RX_chunk getNextChunk(int streamNum)
        {
            return null;
        }

        public virtual System.Collections.Generic.Dictionary<String, System.Collections.Generic.List<RSWinXml.RX_fsobject_chunk>> getFSObjectForChunk(RSWinXml.RX_chunk chunk)
        {
            return null;
        }

        public void sendGenericAck(RSWinConnection.RSConnection rsconn,
                                   int errorcode)
        {
            RSCommandMessage cmdMsg = new RSCommandMessage();
            cmdMsg.setMessageID(RSMessageID.cmd_generic_ack);

            // Have to fill the Ack - for the error code
            RX_ack ack = new RX_ack();
            // The error code travels as a decimal string attribute of the ack, for example 0
            // becomes "0".
            ack.SetAttribute(RX_ack.AttributeKey.ack_error_code.ToString(),
                Convert.ToString(errorcode));

            cmdMsg.setMessage(ack.ToXml());

            // A failed send is swallowed, so the caller never learns whether the ack arrived.
            try
            {
                rsconn.sendMessage(cmdMsg);
            }
            catch (System.Exception)
            {
                // Ignore the send failure.
            }

            cmdMsg = null;
        }

        //
        // Legacy function used to decide when to send progress message to Host.
        public Boolean needReportProgress()
        {
            // With lastUpdateTime 100000, a timestamp of 114999 returns false. A timestamp of
            // 115000 returns true and moves the mark to a fresh timestamp read a moment later.
            if (getTimeStamp()-lastUpdateTime >= 15000) {
                lastUpdateTime = getTimeStamp();
                return true;
            }

            return false;
        }
        
        public virtual Boolean isRequestToStop(int streamNumber)
        {
            return false;
        }

        //
        // End of virtual base function definitions.
        //

        //
        // Methods which client tasks use to control data transport activities.
        //
        public virtual int Start(RSWinTaskParam startParam)
        {
            // These control methods are declared virtual rather than override. A call through an
            // RSWinTaskBase reference therefore runs the base version, not this one or its
            // overrides.
            return 0;
        }

        public virtual int Stop(RSWinTaskParam stopParam)
        {
            return 0;
        }

        public virtual int Suspend(RSWinTaskParam suspendParam)
        {
            return 0;
        }

        public virtual int Resume(RSWinTaskParam resumeParam)
        {
            return 0;
        }

        public virtual int Kill(RSWinTaskParam killParam)
        {
            return 0;
        }

        public virtual int IsLive(RSWinTaskParam pingParam)
        {
            return 0;
        }
    }
}
