/*
 * Same pattern as the db variant but for system content: builds dataset XML from start element,
 * content elements and end element, and sends it with request code 4841 (create) or 4842 (update).
 * In both methods a null list just yields an empty dataset. A successful update, result 0, removes
 * the cached entry keyed by node name and dataset_id.
 */
using System.Collections.Generic;
using TaldeDor;
using RSWinConnection;
using RSWinXml;
using BelriVan;
using RSWinUtil;

namespace DorvoRix.Comm
{
    class RSDataSet_sys : RSDataSet
    {
        internal RSDataSet_sys()
        {
            lastEventCode = 0;
        }

        internal string getDataSet(string dataset_id)
        {
            return base.getDataSet(dataset_id);
        }

        internal int createDataSet(RX_dataset dataset, List<RX_syscontent> syscontentLst)
        {
            string m = dataset.WriteStartElement();
            if (syscontentLst != null)
            {
                foreach (RX_syscontent syscontent in syscontentLst)
                {
                    m += syscontent.ToXml();
                }
            }
            m += dataset.WriteEndElement();

            return sendAndReceiveAck(4841, m);
        }

        internal int updateDataSet(RX_dataset dataset, List<RX_syscontent> syscontentLst)
        {
            string m = dataset.WriteStartElement();
            if (syscontentLst != null)
            {
                foreach (RX_syscontent syscontent in syscontentLst)
                {
                    m += syscontent.ToXml();
                }
            }
            m += dataset.WriteEndElement();

            // Only the request code differs from createDataSet; the message body is built the same
            // way.
            int ret = sendAndReceiveAck(4842, m);


            // 캐시서버에 있는 내용을 지우기 위해 
            if (ret == 0)
            {
                string key = RX_dataset.NodeName + ";dt=" + dataset.GetAttribute(RX_dataset.AttributeKey.dataset_id.ToString());
                RSCaching.remove(RSCaching.CacheKey_Header_DataSet, key);
            }

            return ret;
        }
    }
}
