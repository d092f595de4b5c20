/*
 * Requests exmb folders, mailboxes and items of a dataset, and creates or updates exmb datasets,
 * over the request/response channel inherited from RSDataSet. The three read methods follow one
 * path: build an XML request, call sendRequest with a message id, then receiveResponse, and return
 * the raw response text. The shared lastEventCode first holds the value sendRequest returned and
 * is then replaced by the response's EventCode attribute when it has one. Create and update nest
 * content and exclusion entries inside the dataset element and report the event code from
 * sendAndReceiveAck. A successful update also drops the cached copy of that dataset.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RSWinXml;
using TaldeDor;
using System.Net.Sockets;

namespace DorvoRix.Comm
{
    /// <summary>
    /// RSDataSet Comm for RDF5
    /// </summary>
    internal class RSDataSet_exmb : RSDataSet
    {
        /// <summary>
        /// Constructor
        /// </summary>
        internal RSDataSet_exmb()
        {
            // Holds zero until the first request sets it; callers of the read methods check it
            // after each call, because those methods return only the response text.
            lastEventCode = 0;
        }


        /// <summary>
        /// Gets Data Set information
        /// </summary>
        /// <param name="dataset_id"></param>
        /// <returns></returns>
        internal string getDataSet(string dataset_id)
        {
            // Passes the call straight to the base class implementation, unchanged.
            return base.getDataSet(dataset_id);
        }


        /// <summary>
        /// When includeall is false the IncludeAll attribute is left out entirely rather than being
        /// set to "0", so the request carries only the dataset id.
        /// </summary>
        internal string getDataSetExmbFolders(string dataset_id, bool includeall)
        {
            RX_console_dataset_exmbfolder_get req = new RX_console_dataset_exmbfolder_get();

            req.SetAttribute(RX_console_dataset_exmbfolder_get.AttributeKey.Id.ToString(), dataset_id);

            if (includeall)
                req.SetAttribute(RX_console_dataset_exmbfolder_get.AttributeKey.IncludeAll.ToString(), "1");

            // receiveResponse must follow sendRequest, because it reads the reply to this request;
            // if the reply has no EventCode attribute, the send result stored here is what callers
            // see.
            lastEventCode = sendRequest(RSMessageID.cmd_console_dataset_exmbfolder_get, req.ToXml());
            string resp = receiveResponse();

            RX_ack ack = new RX_ack(resp);
            if (ack != null)
            {

                if (ack.GetAttribute(RX_ack.AttributeKey.EventCode.ToString()) != null)
                {
                    // A non-numeric EventCode makes Int32.Parse throw, and the exception leaves
                    // this method before the response is returned.
                    lastEventCode = Int32.Parse(ack.GetAttribute(RX_ack.AttributeKey.EventCode.ToString()));
                }
            }

            return resp;
        }

        /// <summary>
        /// The caller builds the whole request body; its XML is sent as given, with no attributes
        /// added here.
        /// </summary>
        internal string getDataSetExmbMailBoxes(RX_exmbcontent exmbcontent)
        {
            
            lastEventCode = sendRequest(RSMessageID.cmd_console_dataset_exmbmailbox_get, exmbcontent.ToXml());
            string resp = receiveResponse();

            RX_ack ack = new RX_ack(resp);
            if (ack != null)
            {

                if (ack.GetAttribute(RX_ack.AttributeKey.EventCode.ToString()) != null)
                {
                    lastEventCode = Int32.Parse(ack.GetAttribute(RX_ack.AttributeKey.EventCode.ToString()));
                }
            }

            return resp;
        }

        /// <summary>
        /// All five attributes are always set, even when keywords is empty, and the dates are
        /// written as decimal text, so a startdate of 0 is sent as "0".
        /// </summary>
        internal string getDataSetExmbItems(string dataset_id,string exmbfolder_id,
            string keywords, long startdate,long enddate, bool includeall)
        {
            RX_console_dataset_exmbitem_browse req = new RX_console_dataset_exmbitem_browse();

            req.SetAttribute(RX_console_dataset_exmbitem_browse.AttributeKey.Id.ToString(), dataset_id);
            req.SetAttribute(RX_console_dataset_exmbitem_browse.AttributeKey.ExmbfolderId.ToString(), exmbfolder_id);
            req.SetAttribute(RX_console_dataset_exmbitem_browse.AttributeKey.Keywords.ToString(), keywords);
            req.SetAttribute(RX_console_dataset_exmbitem_browse.AttributeKey.StartDate.ToString(), startdate.ToString());
            req.SetAttribute(RX_console_dataset_exmbitem_browse.AttributeKey.EndDate.ToString(), enddate.ToString());

            if (includeall)
                req.SetAttribute(RX_console_dataset_exmbitem_browse.AttributeKey.IncludeAll.ToString(), "1");

            lastEventCode = sendRequest(RSMessageID.cmd_console_dataset_exmbitem_browse, req.ToXml());
            string resp = receiveResponse();

            RX_ack ack = new RX_ack(resp);
            if (ack != null)
            {

                if (ack.GetAttribute(RX_ack.AttributeKey.EventCode.ToString()) != null)
                {
                    lastEventCode = Int32.Parse(ack.GetAttribute(RX_ack.AttributeKey.EventCode.ToString()));
                }
            }

            return resp;
        }
 


        /// <summary>
        /// Either list may be null and is then skipped. Content entries always come before
        /// exclusion entries, both inside the dataset element, and the result is the event code
        /// from sendAndReceiveAck. Unlike updateDataSet, this method does not touch the cache.
        /// </summary>
        internal int createDataSet(RX_dataset dataset, List<RX_exmbcontent> exmbcontentLst, List<RX_dataset_extprop> excludeLst)
        {
            StringBuilder sb = new StringBuilder();
           
            sb.Append(dataset.WriteStartElement());

            if (exmbcontentLst != null)
            {
                foreach (RX_exmbcontent exmbcontent in exmbcontentLst)
                {
                    sb.Append(exmbcontent.ToXml());
                }
            }

            if (excludeLst != null)
            {
                foreach (RX_dataset_extprop excludeItem in excludeLst)
                {
                    sb.Append(excludeItem.ToXml());
                }
            }

            // Closes the element opened by WriteStartElement, so the request stays well-formed
            // only when this append comes last.
            sb.Append(dataset.WriteEndElement());


            return sendAndReceiveAck(RSMessageID.cmd_console_dataset_exmb_create, sb.ToString());
        }

        /// <summary>
        /// Updates Dataset (Include/Exclude only)
        /// </summary>
        /// <param name="dataset"></param>
        /// <param name="exmbcontentLst"></param>
        /// <param name="excludeLst"></param>
        /// <returns></returns>
        internal int updateDataSet(RX_dataset dataset, List<RX_exmbcontent> exmbcontentLst, List<RX_dataset_extprop> excludeLst)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(dataset.WriteStartElement());

            if (exmbcontentLst != null)
            {
                foreach (RX_exmbcontent exmbcontent in exmbcontentLst)
                {
                    sb.Append(exmbcontent.ToXml());
                }
            }

            if (excludeLst != null)
            {
                foreach (RX_dataset_extprop excludeItem in excludeLst)
                {
                    sb.Append(excludeItem.ToXml());
                }
            }

            sb.Append(dataset.WriteEndElement());

            int eventCode = sendAndReceiveAck(RSMessageID.cmd_console_dataset_exmb_update, sb.ToString());

            // The cache is cleared only on success, so after a failed update the cached dataset
            // stays as it was.
            if (eventCode == BelriVan.RSC_errorcode.success)
            {
                // The key joins the node name, ";dt=" and the dataset id; for a dataset_id of "42"
                // it is NodeName followed by ";dt=42". Removing it forces the next read to fetch
                // the dataset again.
                string key = RX_dataset.NodeName + ";dt=" + dataset.GetAttribute(RX_dataset.AttributeKey.dataset_id.ToString());
                RSCaching.remove(RSCaching.CacheKey_Header_DataSet, key);
            }

            return eventCode;
        }
        
        

        


    };
}
