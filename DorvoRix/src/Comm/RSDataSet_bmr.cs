/*
 * Sends dataset create and update requests whose XML is the dataset's start element, then each
 * RX_bmrcontent's XML in list order, then the dataset's end element, through the acknowledgement
 * call inherited from RSDataSet. A successful update (result 0) also drops that dataset's cached
 * entry so later reads fetch fresh data, while create leaves the cache alone.
 */
using System;
using System.Xml.Serialization;
using RSWinXml;
using TaldeDor;
using BelriVan;
using RSCommand = RSWinConnection.RSCommand;

namespace DorvoRix.Comm
{
    internal class RSDataSet_bmr : RSDataSet
    {

        internal RSDataSet_bmr()
        {
            this.lastEventCode = 0;
        }

        internal String getDataSet(String dataset_id)
        {
            return base.getDataSet(dataset_id);

        }

        internal int createDataSet(RX_dataset dataset, System.Collections.Generic.List<RX_bmrcontent> bmrcontentLst)
        {

            string xmlRequest = dataset.WriteStartElement();


            // A null list sends the dataset element with no children, the same as an empty list.
            if (bmrcontentLst != null)
            {
                foreach (RX_bmrcontent bmrcontent in bmrcontentLst)
                {
                    xmlRequest += bmrcontent.ToXml();
                }
            }
            xmlRequest += dataset.WriteEndElement();

            return this.sendAndReceiveAck(RSMessageID.cmd_console_dataset_bmr_create, xmlRequest);

        }

        internal int updateDataSet(RX_dataset dataset, System.Collections.Generic.List<RX_bmrcontent> bmrcontentLst)
        {
            string xmlRequest = dataset.WriteStartElement();


            if (bmrcontentLst != null)
            {
                foreach (RX_bmrcontent bmrcontent in bmrcontentLst)
                {
                    xmlRequest += bmrcontent.ToXml();
                }
            }
            xmlRequest += dataset.WriteEndElement();

            int rev = this.sendAndReceiveAck(RSMessageID.cmd_console_dataset_bmr_update, xmlRequest);
            if (rev == 0)
            {
                // The key is the dataset node name plus ";dt=" and the DatasetId attribute, e.g.
                // id 7 gives the node name followed by ";dt=7"; only an entry stored under exactly
                // that form is cleared.
                String cachekey = RX_dataset.NodeName + ";dt=" + dataset.GetAttribute(RX_dataset.AttributeKey.DatasetId.ToString());

                RSCaching.remove(RSCaching.CacheKey_Header_DataSet, cachekey);
            }
            return rev;


        }


    }
}
