/*
 * Plain mutable record identifying one VSS backup component by its writer, instance and logical
 * path.
 */
using System;
using Alphaleonis.Win32.Vss;

namespace RSSQLAgent
{
    class BackupComponent
    {
        public Guid InstanceId;
        public Guid WriterId;
        public VssComponentType Type;
        public string LogicalPath;
        public string ComponentName;
    }
}
