/*
 * Plain data holders with public fields and no logic, describing a file, a shadow copy snapshot
 * and a VSS backup component.
 */
using System;

namespace TaldeDor
{
    /// <summary>
    /// Pairs a file path with a content id; nothing here checks either value, so both may be null.
    /// </summary>
    class ShadowCopyFile
    {
        public string filepath;
        public string content_id;
    }
    /// <summary>
    /// シャドウコピーで作成されたスナップショットを特定するためのクラス。
    /// スナップショットを作成したドライブレターとスナップショットのGUIDから成る。
    /// </summary>
    class ShadowCopyID
    {
        /// <summary>
        /// スナップショットを作成したドライブ。
        /// ex. c:
        /// </summary>
        public string DriveID;
        /// <summary>
        /// スナップショットのGUID。
        /// ex. {7151CBC1-1C90-4A47-BB5C-E086E1E21B96}
        /// </summary>
        public Guid SnapshotID;
    }

    class BackupComponent
    {
        public Guid InstanceId;
        public Guid WriterId;
        /// <summary>
        /// Component kind, taken from the AlphaVSS enumeration.
        /// </summary>
        public Alphaleonis.Win32.Vss.VssComponentType Type;
        public string LogicalPath;
        public string ComponentName;
    }
}
