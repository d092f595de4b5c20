/*
 * Holds fixed integer icon indexes for each explorer view: agents, data servers, schedules,
 * storage, users and dataset browsing. Each view gets its own class of constants, numbered from 0
 * with no gaps. The values are positions, so they must stay in step with the icon list each view
 * uses. Renumbering or reordering a class would show the wrong icon for every entry after the
 * change. The classes are independent, so the same number means different icons in different
 * views.
 */
#region ---1 引入命名空间

using System;

#endregion

namespace DorvoRix
{
    #region ---1 数据代理图标索引类
    /// <summary>
    /// 数据代理图标索引类
    /// </summary>
    class RSDataAgentExplorerImageIndex
    {
        // 顺序不可更换

        // 0 community 
        // 1 data agent
        // 2 agent, 
        // 3 file agent, 
        // 4 mssql agent, 
        // 5 mysql agent, 
        // 6 bmr agent
        // 7 system state agent

        // 新增2个子扩展类型的 代理图标 
        // 8 RSCopyExFile
        // 9 RSCopyExmb

        internal const Int32 Community = 0;
        internal const Int32 DataAgent = 1;
        internal const Int32 Agent = 2;
        internal const Int32 Agent_File = 3;
        internal const Int32 Agent_SQL = 4;
        internal const Int32 Agent_MySQL = 5;
        internal const Int32 Agent_BMR = 6;
        internal const Int32 Agent_SysState = 7;
        /// <summary>
        /// The two extension types take 8 and 9, after the system state agent at 7. A new agent
        /// icon would take 10, so the existing indexes keep their meaning.
        /// </summary>
        internal const Int32 Agent_Ex = 8;
        internal const Int32 Agent_Exmb = 9;

    }
    #endregion

    #region ---2 数据服务器图标索引类
    /// <summary>
    /// 数据服务器图标索引类
    /// </summary>
    class RSDataServerExplorerImageIndex
    {
        #region ---1 属性定义
        // 顺序不可更改

        // 服务器组图标索引
        internal const Int32 Server_Group = 0;

        // 服务器图标索引
        internal const Int32 Server = 1;

        // 存储图标索引
        internal const Int32 Storage = 2;

        #endregion
    }
    #endregion
    #region ---3 计划视图图标索引类
    /// <summary>
    /// 计划视图图标索引类
    /// </summary>
    class RSScheduleExplorerImageIndex
    {
        #region ---1 属性定义
        // 顺序不可更改
        internal const Int32 AllSchedules = 0;
        /// <summary>
        /// The two schedule groupings follow the all-schedules root at 0, which gives three valid
        /// indexes, 0 to 2.
        /// </summary>
        internal const Int32 ByReocurrence = 1;
        internal const Int32 ByNextRunTime = 2;

        #endregion
    }
    #endregion
    #region ---4 存储视图图标索引类
    /// <summary>
    /// 存储视图图标索引类
    /// </summary>
    class RSStorageExplorerImageIndex
    {
        #region ---1 属性定义

        // 顺序不可更改

        internal const Int32 MountPathPoolType = 0;
        /// <summary>
        /// The storage view has only two icons, so 0 and 1 are its only valid indexes.
        /// </summary>
        internal const Int32 MountPathPools = 1;

        #endregion
    }
    #endregion
    #region ---5 用户视图图标索引类
    /// <summary>
    /// 用户视图图标索引类
    /// </summary>
    class RSUserExplorerImageIndex
    {
        #region ---1 属性定义
        // 顺序不可更改

        internal const Int32 Roles = 0;
        /// <summary>
        /// Likewise, 0 and 1 cover the role list and a single role, and no other index exists for
        /// this view.
        /// </summary>
        internal const Int32 Role = 1;

        #endregion
    }
    #endregion
    #region ---6 数据集浏览图标索引类
    /// <summary>
    /// 数据集浏览图标索引类
    /// </summary>
    class RSDataSetBrowseImageIndex
    {
        #region ---1 属性定义
        // 顺序不可更改

        // 数据集
        internal const Int32 DataSet = 0;

        // 文件夹
        internal const Int32 Folder = 1;

        // 文件
        internal const Int32 File = 2;

        // 数据库
        internal const Int32 DataBase = 3;

        // 文件版本集
        internal const Int32 FileVersion = 4;
        #endregion
    }
    #endregion
}
