/*
 * Pairs a drive identifier string with a shadow copy snapshot GUID.
 */
using System;

namespace RSSQLAgent
{
    class ShadowCopyID
    {
        public string DriveID;
        public Guid SnapshotID;
    }
}
