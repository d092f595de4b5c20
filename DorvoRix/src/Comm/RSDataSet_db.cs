/*
 * Builds a dataset XML message by concatenating the dataset's start element, each content element
 * and the end element, then sends it with a request code through the inherited sendAndReceiveAck
 * and returns that code. After an update returns 0, the dataset's cache entry is removed so later
 * reads do not see the old content. getDataSet only forwards to the base class.
 */
using System.Collections.Generic;
using TaldeDor;
using RSWinConnection;
using RSWinXml;
using BelriVan;
using RSWinUtil;

namespace DorvoRix.Comm
{
    class RSDataSet_db : RSDataSet
    {
        internal RSDataSet_db()
        {
            lastEventCode = 0;
        }

        internal string getDataSet(string dataset_id)
        {
            return base.getDataSet(dataset_id);
        }

        internal int createDataSet(RX_dataset dataset, List<RX_dbcontent> dbcontents, List<RX_dbcontent_file> dbfileLst)
        {
            string m = dataset.WriteStartElement();
            // A null content list returns 3022 without sending anything; a null file list is
            // simply skipped.
            if (dbcontents == null) return 3022;

            foreach (RX_dbcontent dbcontent in dbcontents)
            {
                m += dbcontent.ToXml();
            }

            if (dbfileLst != null)
            {
                foreach (RX_dbcontent_file dbfile in dbfileLst)
                {
                    m += dbfile.ToXml();
                }
            }
            // The end element is appended after every child so contents and files nest inside the
            // dataset element.
            m += dataset.WriteEndElement();

            return sendAndReceiveAck(4803, m);
        }

        internal int updateDataSet(RX_dataset dataset, List<RX_dbcontent> dbcontents)
        {
            string m = dataset.WriteStartElement();
            if (dbcontents != null)
            {
                foreach (RX_dbcontent dbcontent in dbcontents)
                {
                    m += dbcontent.ToXml();
                }
            }
            m += dataset.WriteEndElement();

            // Unlike createDataSet, a null content list here still sends a dataset with no
            // children.
            int ret = sendAndReceiveAck(4812, m);

            // 캐시서버에 있는 내용을 지우기 위해 
            if (ret == 0)
            {
                // The key is the node name, ";dt=" and the dataset_id attribute; a failed update
                // leaves the cache as it is.
                string key = RX_dataset.NodeName + ";dt=" + dataset.GetAttribute(RX_dataset.AttributeKey.dataset_id.ToString());
                RSCaching.remove(RSCaching.CacheKey_Header_DataSet, key);
            }

            return ret;
        }
    } 
}
