/*
 * Names the requests the console can send to its local data agent, each given the number of a
 * systray message id, so casting a command to ushort yields that id. The members fall into groups:
 * local backups, the agent's own properties, and for each of Amazon S3, Windows Azure, AliYun and
 * the FTP server a set of update, get, query, browse, import and remove commands.
 */
using TaldeDor;

namespace RSWinConnection
{
    /// <summary>The console's requests to its local data agent, valued from the cmd_systray_* ids.</summary>
    public enum RSCommand : ushort
    {
        /// <summary>
        /// Each value is copied from an RSMessageID constant, so it must fit in ushort (0 to 65535)
        /// or the enum does not compile. Reordering or renaming members leaves the values
        /// unchanged. Names and ids need not match: getDataSetBackupXml carries the id of
        /// cmd_systray_task_list_get.
        /// </summary>
        rs_cmd_dataagent_getDataSetBackupXml = RSMessageID.cmd_systray_task_list_get,
        rs_cmd_dataagent_getLocalBackups = RSMessageID.cmd_systray_dataset_localbackup_browse,
        rs_cmd_dataagent_setProperty = RSMessageID.cmd_systray_dataagent_property_update,
        rs_cmd_dataagent_getProperty = RSMessageID.cmd_systray_dataagent_config_get,
        /// <summary>
        /// For each storage service, the bucket or container query id backs the get…Backups member.
        /// The browse id backs get…Folders, which for the FTP server is getFtpServerBrowse.
        /// </summary>
        rs_cmd_dataagent_updateAmazonS3Property = RSMessageID.cmd_systray_dataagent_amazons3_property_update,
        rs_cmd_dataagent_getAmazonS3Property = RSMessageID.cmd_systray_dataagent_amazons3_property_get,
        rs_cmd_dataagent_getAmazonS3Backups = RSMessageID.cmd_systray_dataagent_amazons3_bucket_query,
        rs_cmd_dataagent_getAmazonS3Folders = RSMessageID.cmd_systray_dataagent_amazons3_bucket_browse,
        rs_cmd_dataagent_updateWindowsAzureProperty = RSMessageID.cmd_systray_dataagent_windowsazure_property_update,
        rs_cmd_dataagent_getWindowsAzureProperty = RSMessageID.cmd_systray_dataagent_windowsazure_property_get,
        rs_cmd_dataagent_getWindowsAzureBackups = RSMessageID.cmd_systray_dataagent_windowsazure_container_query,
        rs_cmd_dataagent_getWindowsAzureFolders = RSMessageID.cmd_systray_dataagent_windowsazure_container_browse,
        rs_cmd_dataagent_updateAliYunProperty = RSMessageID.cmd_systray_dataagent_aliyun_property_update,
        rs_cmd_dataagent_getAliYunProperty = RSMessageID.cmd_systray_dataagent_aliyun_property_get,
        rs_cmd_dataagent_getAliYunBackups = RSMessageID.cmd_systray_dataagent_aliyun_bucket_query,
        rs_cmd_dataagent_getAliYunFolders = RSMessageID.cmd_systray_dataagent_aliyun_bucket_browse,
        /// <summary>
        /// browseLocalBackup carries the index_start id, not a browse id. The object browse and
        /// object-version browse use file_browse and object_version_browse.
        /// </summary>
        rs_cmd_dataagent_browseLocalBackup = RSMessageID.cmd_systray_dataset_localbackup_index_start,
        rs_cmd_dataagent_browseLocalBackupObject = RSMessageID.cmd_systray_dataset_localbackup_file_browse,
        rs_cmd_dataagent_updateFTPServerProperty = RSMessageID.cmd_systray_dataagent_ftpserver_property_update,
        rs_cmd_dataagent_getFtpServerProperty = RSMessageID.cmd_systray_dataagent_ftpserver_property_get,
        rs_cmd_dataagent_getFtpServerBackups = RSMessageID.cmd_systray_dataagent_ftpserver_bucket_query,
        rs_cmd_dataagent_getFtpServerBrowse = RSMessageID.cmd_systray_dataagent_ftpserver_bucket_browse,
        /// <summary>
        /// The import members take the dataset_import ids. The Amazon S3 one is spelled amazonS3,
        /// unlike the amazons3 in the other Amazon S3 ids, and these identifiers are
        /// case-sensitive.
        /// </summary>
        rs_cmd_dataagent_importAmazonS3DataSets = RSMessageID.cmd_systray_dataagent_amazonS3_dataset_import,
        rs_cmd_dataagent_importWindowsAzureDataSets = RSMessageID.cmd_systray_dataagent_windowsazure_dataset_import,
        rs_cmd_dataagent_importAliYunDataSets = RSMessageID.cmd_systray_dataagent_aliyun_dataset_import,
        rs_cmd_dataagent_importFtpServerDataSets = RSMessageID.cmd_systray_dataagent_ftpserver_dataset_import,
        rs_cmd_dataagent_browseLocalBackupObjectVersion = RSMessageID.cmd_systray_dataset_localbackup_object_version_browse,
        /// <summary>
        /// Each remove…Support member carries the property_remove id of its own service.
        /// </summary>
        rs_cmd_dataagent_removeAmazonS3Support = RSMessageID.cmd_systray_dataagent_amazons3_property_remove,
        rs_cmd_dataagent_removeFtpServerSupport = RSMessageID.cmd_systray_dataagent_ftpserver_property_remove,
        rs_cmd_dataagent_removeWindowsAzureSupport = RSMessageID.cmd_systray_dataagent_windowsazure_property_remove,
        rs_cmd_dataagent_removeAliYunSupport = RSMessageID.cmd_systray_dataagent_aliyun_property_remove
    }
}
