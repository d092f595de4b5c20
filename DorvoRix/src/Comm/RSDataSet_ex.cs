/*
 * Builds dataset XML from a dataset element's start and end tags, with optional extension nodes
 * between them. It then sends that XML with a create or update message code through the inherited
 * sendAndReceiveAck and returns the resulting code. On success, the update path also evicts the
 * cached dataset header entry so later reads don't return the pre-update copy. The create path
 * leaves the cache untouched.
 */
using System.Collections.Generic;
using RSWinXml;
using RSWinConnection;
using TaldeDor;
using RSWinUtil;
using CynoFen;
using BelriVan;

namespace DorvoRix.Comm
{
    /// <summary>
    /// DorvoRix 扩展的 DataSet 类
    /// </summary>
    internal class RSDataSet_ex : RSDataSet
    {
        // 创建数据集请求消息码
        private const ushort RequestCreateDataSet = 4834;

        // 修改数据集请求消息码
        private const ushort RequestUpdateDataSet = 4835;

        // 操作成功错误码
        private const int SucceedCode = 0;

        #region ---1 构造函数与方法

        internal RSDataSet_ex()
            : base()
        {
            // Each new instance starts with the inherited lastEventCode set to 0.
            lastEventCode = 0;
        }

        #endregion


        #region ---2 方法

        /// <summary>
        /// 获取数据集XML，覆盖父类的同方法，直接调用父类方法
        /// </summary>
        /// <param name="dataset_id"></param>
        /// <returns></returns>
        internal string getDataSet(string dataset_id)
        {
            return base.getDataSet(dataset_id);
        }

        /// <summary>
        /// 创建数据集
        /// </summary>
        /// <param name="dataset">数据集XML结点</param>
        /// <param name="excontentLst">扩展内容结点列表</param>
        /// <returns>错误码：0:操作成功 其他:操作出错</returns>
        internal int createDataSet(RX_dataset dataset, List<RX_excontent> excontentLst)
        {
            // Order matters: the start tag comes first, then each extension node in list order,
            // then the end tag. A null list yields only the bare start and end pair.
            string dataset_content = dataset.WriteStartElement();
            if (excontentLst != null)
            {
                foreach (RX_excontent ex in excontentLst)
                {
                    dataset_content += ex.ToXml();
                }
            }
            dataset_content += dataset.WriteEndElement();
            // The returned code is passed through unchanged, and 0 means success, matching
            // SucceedCode.
            return sendAndReceiveAck(RequestCreateDataSet, dataset_content);
        }

        /// <summary>
        /// 覆盖父类的updateDataSet
        /// </summary>
        /// <param name="dataset"></param>
        /// <param name="excontentLst"></param>
        /// <returns></returns>
        internal int updateDataSet(RX_dataset dataset, List<RX_excontent> excontentLst)
        {
            string dataset_content = dataset.WriteStartElement();
            if (excontentLst != null)
            {
                foreach(RX_excontent ex in excontentLst)
                {
                    dataset_content += ex.ToXml();
                }
            }
            dataset_content += dataset.WriteEndElement();
            int nErr = sendAndReceiveAck(RequestUpdateDataSet, dataset_content);
            // The cache is evicted only on success, so a failed update keeps whatever entry is
            // already cached.
            if (nErr == SucceedCode)
            {
                // The key is the node name, then ';dt=', then the dataset_id attribute. For
                // example, id 17 gives NodeName followed by ';dt=17', stored under the dataset
                // header category.
                string key = RX_dataset.NodeName + ";dt=" + dataset.GetAttribute(RX_dataset.AttributeKey.dataset_id.ToString());
                RSCaching.remove(RSCaching.CacheKey_Header_DataSet, key);
            }
            return nErr;
        }

        #endregion
    }
}
