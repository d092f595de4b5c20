/*
 * Wraps schedule requests to the back end: two reads (a filtered list and a single schedule) and
 * several writes (delete, create, update, start). Reads check RSCaching under the schedule header
 * first and, on a miss, send a request, parse the reply's ack event code, and cache the raw reply
 * XML only when that code is 0. Writes go through sendAndReceiveAck and, except for start,
 * invalidate the schedule cache header on a 0 result. Each call that reaches the back end stores
 * its outcome in the inherited lastEventCode, which is how the null-returning reads report
 * failures to callers.
 */
using System;
using System.Xml.Serialization;
using RSWinXml;
using TaldeDor;
using BelriVan;
using RSCommand = RSWinConnection.RSCommand;

namespace DorvoRix.Comm
{
    /// <summary>
    /// sendRequest, receiveResponse, sendAndReceiveAck, lastEventCode and lastEventMessage are
    /// inherited, not declared in this class.
    /// </summary>
    internal class RSSchedule : RSBase
    {

        /// <summary>
        /// A fresh instance reports no error until a call sets lastEventCode.
        /// </summary>
        internal RSSchedule()
        {
            this.lastEventCode = 0;
        }

        /// <summary>
        /// Returns the cached or freshly fetched reply XML, or null on failure with the cause left
        /// in lastEventCode; lastEventMessage gets the reply's Schedlist attribute only on a fresh
        /// fetch, not on a cache hit.
        /// </summary>
        internal String getScheduleList(String sched_id, RX_sched.schedtypeValue schedtype, String dataagent_id, String dataserver_id, String dataset_id,long runinnextsec)
        {
            // The key appends every filter argument so differently filtered lists don't share an
            // entry; schedtype goes in through enum ToString, so the key holds the member name,
            // e.g. sched_id "5" and runinnextsec 60 give a key with ";sid=5;st=" after the node
            // name and ";r=60" at the end.
            string cachekey = RX_console_schedule_list_get.NodeName + ";sid=" + sched_id+";st=" + schedtype + ";da=" + dataagent_id+ ";ds=" + dataserver_id
                + ";ds=" + dataset_id+";r=" + runinnextsec.ToString();
            string objXml = null;
            // A null result means a cache miss; any non-null string is returned unchanged.
            objXml = RSCaching.get(RSCaching.CacheKey_Header_Schedule, cachekey);
            if (objXml != null)
            {
                return objXml;
            }

            // every communication with the server should follow the 4 step pattern.
            // 1. construct the requet XML
            RX_console_schedule_list_get request = new RX_console_schedule_list_get();


            request.SetAttribute(RX_console_schedule_list_get.AttributeKey.SchedId.ToString(), sched_id);
            // The request carries the enum's integer value, whereas the cache key holds its name.
            request.SetAttribute(RX_console_schedule_list_get.AttributeKey.Schedtype.ToString(), ((int)schedtype).ToString());
            request.SetAttribute(RX_console_schedule_list_get.AttributeKey.DataagentId.ToString(), dataagent_id);
            request.SetAttribute(RX_console_schedule_list_get.AttributeKey.DatasetId.ToString(), dataset_id);
            request.SetAttribute(RX_console_schedule_list_get.AttributeKey.DataserverId.ToString(), dataserver_id);
            request.SetAttribute(RX_console_schedule_list_get.AttributeKey.runinnextsec.ToString(), runinnextsec.ToString());

            // 2. send the request to back-end 
            this.lastEventCode = this.sendRequest(RSMessageID.cmd_console_schedule_list_get, request.ToXml());

            // A nonzero send result ends the call before any reply is read, and nothing is cached.
            if (this.lastEventCode != 0)
            {
                return null;
            }

            // 3. read the response from back-end
            objXml = this.receiveResponse();

            RX_ack resp_ack = new RX_ack(objXml);
            if (resp_ack != null)
            {
                // The ack code replaces the send result only when EvtCode is present; e.g. EvtCode
                // "12" sets lastEventCode to 12 and the method returns null, and a non-numeric
                // value makes int.Parse throw.
                if (resp_ack.GetAttribute(RX_ack.AttributeKey.EvtCode.ToString()) != null)
                {
                    this.lastEventCode = int.Parse(resp_ack.GetAttribute(RX_ack.AttributeKey.EvtCode.ToString()));
                }
            }
            if (this.lastEventCode != 0)
            {
                return null;
            }

            // 4. extract the neccessary information from the response XML.
            RX_console_schedule_list_get response = new RX_console_schedule_list_get(objXml);
            this.lastEventMessage = response.GetAttribute(RX_console_schedule_list_get.AttributeKey.Schedlist.ToString());

            // Only successful replies are cached, and the whole reply XML is stored rather than
            // the extracted list, so a later hit returns the same string this caller gets now.
            RSCaching.add(RSCaching.CacheKey_Header_Schedule,cachekey,objXml);             
            return objXml;
            
        }

        /// <summary>
        /// Uses the same cache key as the out-parameter overload below, so a schedule fetched by
        /// either one is served from cache to the other.
        /// </summary>
        internal String getSchedule(String sched_id)
        {

            string cachekey = RX_console_schedule_get.NodeName + ";sid=" + sched_id;
            string objXml = null;
            objXml = RSCaching.get(RSCaching.CacheKey_Header_Schedule, cachekey);
            if (objXml != null)
            {
                return objXml;
            }


            RX_console_schedule_get request = new RX_console_schedule_get();

       
            request.SetAttribute(RX_console_schedule_get.AttributeKey.SchedID.ToString(), sched_id);
            // 2. send the request to back-end 
            this.lastEventCode = this.sendRequest(RSMessageID.cmd_console_schedule_get, request.ToXml());

            if (this.lastEventCode != 0)
            {
                return null;
            }

            // 3. read the response from back-end
            objXml = this.receiveResponse();

            RX_ack resp_ack = new RX_ack(objXml);
            if (resp_ack != null)
            {
                if (resp_ack.GetAttribute(RX_ack.AttributeKey.EvtCode.ToString()) != null)
                {
                    this.lastEventCode = int.Parse(resp_ack.GetAttribute(RX_ack.AttributeKey.EvtCode.ToString()));
                }
            }
            if (this.lastEventCode != 0)
            {
                return null;
            }


            RX_console_schedule_get response = new RX_console_schedule_get(objXml);
            // lastEventMessage receives the StrData attribute only on a fresh fetch.
            this.lastEventMessage = response.GetAttribute(RX_console_schedule_get.AttributeKey.StrData.ToString());

            RSCaching.add(RSCaching.CacheKey_Header_Schedule, cachekey, objXml);
            return objXml;
        }

        /// <summary>
        /// Returns 0 on success or the failing event code; on failure all three outputs stay null,
        /// and on success they are all parsed from one reply XML, whether cached or fetched.
        /// </summary>
        internal int getSchedule(String sched_id, out RX_sched sched, out System.Collections.Generic.List<RX_sched_fsobject> lst_objects, out System.Collections.Generic.List<RX_sched_param> lst_params)
        {
            sched = null;
            lst_objects = null;
            lst_params = null;

            string cachekey = RX_console_schedule_get.NodeName + ";sid=" + sched_id;
            string objXml = null;
            objXml = RSCaching.get(RSCaching.CacheKey_Header_Schedule, cachekey);
            if (objXml != null)
            {
                // A cache hit rebuilds the schedule, the RX_sched_fsobject list and the parameter
                // list from the stored XML without touching lastEventCode.
                sched = new RX_sched(objXml);
                lst_objects = RX_sched_fsobject.fromXml2List(objXml);
                lst_params = RX_sched_param.fromXml2List(objXml);
                return 0;
            }


            RX_console_schedule_get request = new RX_console_schedule_get();


            request.SetAttribute(RX_console_schedule_get.AttributeKey.SchedID.ToString(), sched_id);
            // 2. send the request to back-end 
            this.lastEventCode = this.sendRequest(RSMessageID.cmd_console_schedule_get, request.ToXml());

            if (this.lastEventCode != 0)
            {
                return this.lastEventCode;
            }

            // 3. read the response from back-end
            objXml = this.receiveResponse();

            RX_ack resp_ack = new RX_ack(objXml);
            if (resp_ack != null)
            {
                if (resp_ack.GetAttribute(RX_ack.AttributeKey.EvtCode.ToString()) != null)
                {
                    this.lastEventCode = int.Parse(resp_ack.GetAttribute(RX_ack.AttributeKey.EvtCode.ToString()));
                }
            }
            if (this.lastEventCode != 0)
            {
                return this.lastEventCode;
            }


            RX_console_schedule_get response = new RX_console_schedule_get(objXml);
            this.lastEventMessage = response.GetAttribute(RX_console_schedule_get.AttributeKey.StrData.ToString());

            // The cached text is the same XML the three outputs are built from just below.
            RSCaching.add(RSCaching.CacheKey_Header_Schedule, cachekey, objXml);
            if (objXml != null)
            {
                sched = new RX_sched(objXml);
                lst_objects = RX_sched_fsobject.fromXml2List(objXml);
                lst_params = RX_sched_param.fromXml2List(objXml);

            }
            return 0;

        }


        /// <summary>
        /// The schedule is sent as its full XML; a null sched throws NullReferenceException before
        /// anything is sent.
        /// </summary>
        internal int deleteSchedule(RX_sched sched)
        {

            this.lastEventCode = this.sendAndReceiveAck(RSMessageID.cmd_console_schedule_delete, sched.ToXml());
            if (this.lastEventCode == 0)
            {
                // Invalidation passes only the header, not a per-schedule key, since list entries
                // cached under any filter combination may include the deleted schedule.
                RSCaching.remove(RSCaching.CacheKey_Header_Schedule);
            }
            return this.lastEventCode;
        }

        /// <summary>
        /// The body is the schedule's start element, then every parameter, then every
        /// RX_sched_fsobject, then its end element; null and empty lists both add nothing.
        /// </summary>
        internal int createSchedule(RX_sched sched, System.Collections.Generic.List<RX_sched_param> paramList, System.Collections.Generic.List<RX_sched_fsobject> fsobjectList)
        {
            string xmlRequest = sched.WriteStartElement();


            if (paramList != null)
            {
                if (paramList.Count > 0)
                {
                    for (int index = 0; index < paramList.Count; index++)
                    {
                        xmlRequest += paramList[index].ToXml();

                    }
                }
            }
            if (fsobjectList != null)
            {
                if (fsobjectList.Count > 0)
                {
                    for (int index = 0; index < fsobjectList.Count; index++)
                    {
                        xmlRequest += fsobjectList[index].ToXml();

                    }
                }
            }
            xmlRequest += sched.WriteEndElement();
            // Recordtype must be present and numeric, otherwise Int32.Parse throws before any
            // request is sent.
            int recordTypeAttr = System.Int32.Parse(sched.GetAttribute(RX_sched.AttributeKey.Recordtype.ToString()));


            // MIRROR records go to the replicate create message; PREVIEW, SCHEDULE, ENQUEUE,
            // SMARTRUN and COOKIEDEFERMENT go to the backup create message; any other value sets
            // message_not_supported without contacting the back end, and that nonzero code also
            // skips cache invalidation.
            if (recordTypeAttr == (int)RX_sched.recordTypeValue.SCHEDULE_RECORD_PREVIEW) { this.lastEventCode = this.sendAndReceiveAck(RSMessageID.cmd_console_backup_schedule_create, xmlRequest); }
            else if (recordTypeAttr == (int)RX_sched.recordTypeValue.SCHEDULE_RECORD_SCHEDULE) { this.lastEventCode = this.sendAndReceiveAck(RSMessageID.cmd_console_backup_schedule_create, xmlRequest); }
            else if (recordTypeAttr == (int)RX_sched.recordTypeValue.SCHEDULE_RECORD_MIRROR) { this.lastEventCode = this.sendAndReceiveAck(RSMessageID.cmd_console_replicate_schedule_create, xmlRequest); }
            else if (recordTypeAttr == (int)RX_sched.recordTypeValue.SCHEDULE_RECORD_ENQUEUE) { this.lastEventCode = this.sendAndReceiveAck(RSMessageID.cmd_console_backup_schedule_create, xmlRequest); }
            else if (recordTypeAttr == (int)RX_sched.recordTypeValue.SCHEDULE_RECORD_SMARTRUN) { this.lastEventCode = this.sendAndReceiveAck(RSMessageID.cmd_console_backup_schedule_create, xmlRequest); }
            else if (recordTypeAttr == (int)RX_sched.recordTypeValue.SCHEDULE_RECORD_COOKIEDEFERMENT) { this.lastEventCode = this.sendAndReceiveAck(RSMessageID.cmd_console_backup_schedule_create, xmlRequest); }
            else { this.lastEventCode = RSC_errorcode.message_not_supported; }

            if (this.lastEventCode == 0)
            {
                RSCaching.remove(RSCaching.CacheKey_Header_Schedule);
            }
            return this.lastEventCode;

        }

        /// <summary>
        /// Sends only sched.ToXml(), with no parameter or RX_sched_fsobject children, unlike the
        /// overload below.
        /// </summary>
        internal int updateSchedule(RX_sched sched)
        {
            int recordTypeAttr = System.Int32.Parse(sched.GetAttribute(RX_sched.AttributeKey.Recordtype.ToString()));


            // All five accepted record types, MIRROR included, use the backup update message;
            // COOKIEDEFERMENT is not in this chain, so it yields message_not_supported here
            // although createSchedule accepts it.
            if (recordTypeAttr == (int)RX_sched.recordTypeValue.SCHEDULE_RECORD_PREVIEW) { this.lastEventCode = this.sendAndReceiveAck(RSMessageID.cmd_console_backup_schedule_update, sched.ToXml()); }
            else if (recordTypeAttr == (int)RX_sched.recordTypeValue.SCHEDULE_RECORD_SCHEDULE) { this.lastEventCode = this.sendAndReceiveAck(RSMessageID.cmd_console_backup_schedule_update, sched.ToXml()); }
            else if (recordTypeAttr == (int)RX_sched.recordTypeValue.SCHEDULE_RECORD_MIRROR) { this.lastEventCode = this.sendAndReceiveAck(RSMessageID.cmd_console_backup_schedule_update, sched.ToXml()); }
            else if (recordTypeAttr == (int)RX_sched.recordTypeValue.SCHEDULE_RECORD_ENQUEUE) { this.lastEventCode = this.sendAndReceiveAck(RSMessageID.cmd_console_backup_schedule_update, sched.ToXml()); }
            else if (recordTypeAttr == (int)RX_sched.recordTypeValue.SCHEDULE_RECORD_SMARTRUN) { this.lastEventCode = this.sendAndReceiveAck(RSMessageID.cmd_console_backup_schedule_update, sched.ToXml()); }
            else { this.lastEventCode = RSC_errorcode.message_not_supported; }

            if (this.lastEventCode == 0)
            {
                RSCaching.remove(RSCaching.CacheKey_Header_Schedule);
            }
            return this.lastEventCode;


        }

        /// <summary>
        /// Builds the same body as createSchedule but dispatches like the single-argument update,
        /// so a MIRROR record here also goes to the backup update message and COOKIEDEFERMENT is
        /// rejected.
        /// </summary>
        internal int updateSchedule(RX_sched sched, System.Collections.Generic.List<RX_sched_param> paramList, System.Collections.Generic.List<RX_sched_fsobject> fsobjectList)
        {
            string xmlRequest = sched.WriteStartElement();


            if (paramList != null)
            {
                if (paramList.Count > 0)
                {
                    for (int index = 0; index < paramList.Count; index++)
                    {
                        xmlRequest += paramList[index].ToXml();

                    }
                }
            }
            if (fsobjectList != null)
            {
                if (fsobjectList.Count > 0)
                {
                    for (int index = 0; index < fsobjectList.Count; index++)
                    {
                        xmlRequest += fsobjectList[index].ToXml();

                    }
                }
            }
            xmlRequest += sched.WriteEndElement();


            // As in createSchedule, a missing or non-numeric Recordtype throws only after the body
            // is built, and nothing is sent.
            int recordTypeAttr = System.Int32.Parse(sched.GetAttribute(RX_sched.AttributeKey.Recordtype.ToString()));


            if (recordTypeAttr == (int)RX_sched.recordTypeValue.SCHEDULE_RECORD_PREVIEW) { this.lastEventCode = this.sendAndReceiveAck(RSMessageID.cmd_console_backup_schedule_update, xmlRequest); }
            else if (recordTypeAttr == (int)RX_sched.recordTypeValue.SCHEDULE_RECORD_SCHEDULE) { this.lastEventCode = this.sendAndReceiveAck(RSMessageID.cmd_console_backup_schedule_update, xmlRequest); }
            else if (recordTypeAttr == (int)RX_sched.recordTypeValue.SCHEDULE_RECORD_MIRROR) { this.lastEventCode = this.sendAndReceiveAck(RSMessageID.cmd_console_backup_schedule_update, xmlRequest); }
            else if (recordTypeAttr == (int)RX_sched.recordTypeValue.SCHEDULE_RECORD_ENQUEUE) { this.lastEventCode = this.sendAndReceiveAck(RSMessageID.cmd_console_backup_schedule_update, xmlRequest); }
            else if (recordTypeAttr == (int)RX_sched.recordTypeValue.SCHEDULE_RECORD_SMARTRUN) { this.lastEventCode = this.sendAndReceiveAck(RSMessageID.cmd_console_backup_schedule_update, xmlRequest); }
            else { this.lastEventCode = RSC_errorcode.message_not_supported; }

            // Same header-wide invalidation as deleteSchedule, so cached lists reflect the changed
            // schedule.
            if (this.lastEventCode == 0)
            {
                RSCaching.remove(RSCaching.CacheKey_Header_Schedule);
            }
            return this.lastEventCode;


        }

        /// <summary>
        /// Sends the schedule's start and end elements with nothing between them and, unlike the
        /// other writes, leaves the cache untouched even when the result is 0.
        /// </summary>
        internal int startSchedule(RX_sched sched)
        {
            string xmlRequest = sched.WriteStartElement();
            xmlRequest += sched.WriteEndElement();


            this.lastEventCode = this.sendAndReceiveAck(RSMessageID.cmd_console_schedule_start, xmlRequest);

            return this.lastEventCode;


        }



    }
}
