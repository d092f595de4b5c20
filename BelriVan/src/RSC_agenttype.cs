using System;

namespace BelriVan
{
    /// <summary>
    /// Defines agent type ids utilities.
    /// </summary>
    public class RSC_agenttype
    {
        /// <summary>
        /// Windows File Agent Start Index
        /// </summary>
        private const int WINDOWS_FILE_START_INDEX = 1;

        /// <summary>
        /// Windows File Agent End Index
        /// </summary>
        private const int WINDOWS_FILE_END_INDEX = 999;

        /// <summary>
        /// Linux File Agent Start Index
        /// </summary>
        private const int LINUX_FILE_START_INDEX = 1000;

        /// <summary>
        /// Linux File Agent End Index
        /// </summary>
        private const int LINUX_FILE_END_INDEX = 1999;

        /// <summary>
        /// Solaris File Agent Start Index
        /// </summary>
        private const int SOLARIS_FILE_START_INDEX = 2000;

        /// <summary>
        /// Solaris  File Agent End Index
        /// </summary>
        private const int SOLARIS_FILE_END_INDEX = 2999;

        /// <summary>
        /// NetWare File Agent Start Index
        /// </summary>
        private const int NETWARE_FILE_START_INDEX = 4000;

        /// <summary>
        /// NetWare File Agent End Index
        /// </summary>
        private const int NETWARE_FILE_END_INDEX = 4999;

        /// <summary>
        /// MacOS File Agent Start Index
        /// </summary>
        private const int MAC_FILE_START_INDEX = 5000;

        /// <summary>
        /// MacOS File Agent End Index
        /// </summary>
        private const int MAC_FILE_END_INDEX = 5999;

        /// <summary>
        /// Windows MSSQL Backup Agent Start Index
        /// </summary>
        private const int WINDOWS_MSSQL_BACKUP_START_INDEX = 10400;

        /// <summary>
        /// Windows MSSQL Backup Agent End Index
        /// </summary>
        private const int WINDOWS_MSSQL_BACKUP_END_INDEX = 10599;

        /// <summary>
        /// Windows MySQL Backup Agent Start Index
        /// </summary>
        private const int WINDOWS_MYSQL_BACKUP_START_INDEX = 10600;

        /// <summary>
        /// Windows MySQL Backup Agent End Index
        /// </summary>
        private const int WINDOWS_MYSQL_BACKUP_END_INDEX = 10680;

        /// <summary>
        /// Linux MySQL Backup Agent Start Index
        /// </summary>
        private const int LINUX_MYSQL_BACKUP_START_INDEX = 10681;

        /// <summary>
        /// Linux MySQL Backup Agent End Index
        /// </summary>
        private const int LINUX_MYSQL_BACKUP_END_INDEX = 10699;

        /// <summary>
        /// Windows Oracle Backup Agent Start Index
        /// </summary>
        private const int WINDOWS_ORACLE_BACKUP_START_INDEX = 10800;

        /// <summary>
        /// Windows Oracle Backup Agent End Index
        /// </summary>
        private const int WINDOWS_ORACLE_BACKUP_END_INDEX = 10880;

        /// <summary>
        /// Linux Oracle Backup Agent Start Index
        /// </summary>
        private const int LINUX_ORACLE_BACKUP_START_INDEX = 10801;

        /// <summary>
        /// Linux Oracle Backup Agent End Index
        /// </summary>
        private const int LINUX_ORACLE_BACKUP_END_INDEX = 10899;

        /// <summary>
        /// Windows Exchange 2003 Backup Agent Start Index
        /// </summary>
        private const int WINDOWS_EXCHANGE2003_BACKUP_START_INDEX = 15000;

        /// <summary>
        /// Windows  Exchange 2003  Backup Agent End Index
        /// </summary>
        private const int WINDOWS_EXCHANGE2003_BACKUP_END_INDEX = 15004;

        /// <summary>
        /// Windows Exchange 2007 Backup Agent Start Index
        /// </summary>
        private const int WINDOWS_EXCHANGE2007_BACKUP_START_INDEX = 15005;

        /// <summary>
        /// Windows Exchange 2007 Backup Agent End Index
        /// </summary>
        private const int WINDOWS_EXCHANGE2007_BACKUP_END_INDEX = 15009;

        /// <summary>
        /// Windows Exchange 2010 Backup Agent Start Index
        /// </summary>
        private const int WINDOWS_EXCHANGE2010_BACKUP_START_INDEX = 15010;

        /// <summary>
        /// Windows Exchange 2010 Backup Agent End Index
        /// </summary>
        private const int WINDOWS_EXCHANGE2010_BACKUP_END_INDEX = 15012;

        /// <summary>
        /// Windows Exchange 2003 Mailbox  Backup Agent Start Index
        /// </summary>
        private const int WINDOWS_EXCHANGE2003_MAILBOX_BACKUP_START_INDEX = 15400;

        /// <summary>
        /// Windows  Exchange 2003 Mailbox  Backup Agent End Index
        /// </summary>
        private const int WINDOWS_EXCHANGE2003_MAILBOX_BACKUP_END_INDEX = 15401;

        /// <summary>
        /// Windows Exchange 2007 Mailbox  Backup Agent Start Index
        /// </summary>
        private const int WINDOWS_EXCHANGE2007_MAILBOX_BACKUP_START_INDEX = 15405;

        /// <summary>
        /// Windows Exchange 2007 Mailbox Backup Agent End Index
        /// </summary>
        private const int WINDOWS_EXCHANGE2007_MAILBOX_BACKUP_END_INDEX = 15409;

        /// <summary>
        /// Windows Exchange 2010 Mailbox Backup Agent Start Index
        /// </summary>
        private const int WINDOWS_EXCHANGE2010_MAILBOX_BACKUP_START_INDEX = 15410;

        /// <summary>
        /// Windows Exchange 2010  Mailbox Backup Agent End Index
        /// </summary>
        private const int WINDOWS_EXCHANGE2010_MAILBOX_BACKUP_END_INDEX = 15413;

        /// <summary>
        /// Windows SystemState Backup Agent Start Index
        /// </summary>
        private const int WINDOWS_SYSTEMSTATE_BACKUP_START_INDEX = 15106;

        /// <summary>
        /// Windows SystemState Backup Agent End Index
        /// </summary>
        private const int WINDOWS_SYSTEMSTATE_BACKUP_END_INDEX = 15163;

        /// <summary>
        /// Windows Bare Metal Backup Agent  Start Index
        /// </summary>
        private const int WINDOWS_BAREMETAL_BACKUP_START_INDEX = 15206;

        /// <summary>
        /// Windows Bare Metal Backup Agent End Index
        /// </summary>
        private const int WINDOWS_BAREMETAL_BACKUP_END_INDEX = 15263;

        /// <summary>
        /// Check whether the agent run on file system
        /// </summary>
        public static bool IsFileSystem(int agenttype_id)
        {
            // File agents are the union of five inclusive ranges: 1–999, 1000–1999, 2000–2999,
            // 4000–4999 and 5000–5999. IDs 3000–3999 fall in none of them, so they are not file
            // agents.
            return IsWindowsFileAgent(agenttype_id) || IsLinuxFileAgent(agenttype_id) || IsSolarisFileAgent(agenttype_id) || IsNetWareFileAgent(agenttype_id) || IsMacFileAgent(agenttype_id);
        }

        /// <summary>
        /// Check whether the agent is a windows file agent
        /// </summary>
        public static bool IsWindowsFileAgent(int agenttype_id)
        {
            // Bounds are inclusive. Zero and negative IDs fall outside every range in this class,
            // so every range check returns false for them.
            return agenttype_id >= WINDOWS_FILE_START_INDEX && agenttype_id <= WINDOWS_FILE_END_INDEX;
        }

        /// <summary>
        /// Check whether the agent is a linux file agent
        /// </summary>
        public static bool IsLinuxFileAgent(int agenttype_id)
        {
            return agenttype_id >= LINUX_FILE_START_INDEX && agenttype_id <= LINUX_FILE_END_INDEX;
        }

        /// <summary>
        /// Check whether the agent is a solaris file agent
        /// </summary>
        public static bool IsSolarisFileAgent(int agenttype_id)
        {
            return agenttype_id >= SOLARIS_FILE_START_INDEX && agenttype_id <= SOLARIS_FILE_END_INDEX;
        }

        /// <summary>
        /// Check whether the agent is a netware file agent
        /// </summary>
        public static bool IsNetWareFileAgent(int agenttype_id)
        {
            return agenttype_id >= NETWARE_FILE_START_INDEX && agenttype_id <= NETWARE_FILE_END_INDEX;
        }

        /// <summary>
        /// Check whether the agent is a macOs file agent
        /// </summary>
        public static bool IsMacFileAgent(int agenttype_id)
        {
            return agenttype_id >= MAC_FILE_START_INDEX && agenttype_id <= MAC_FILE_END_INDEX;
        }

        /// <summary>
        /// Check whether the agent is a MSSQL backup agent
        /// </summary>
        public static bool IsMSSQLBackup(int agenttype_id)
        {
            // The upper bound is 10599 - 100 = 10499, so only 10400–10499 count as MSSQL here. IDs
            // 10500–10599 still pass IsWindowsAgent, which uses the full range.
            return agenttype_id >= WINDOWS_MSSQL_BACKUP_START_INDEX && agenttype_id <= (WINDOWS_MSSQL_BACKUP_END_INDEX - 100);
        }

        /// <summary>
        /// Check whether the agent is a MYSQL backup agent
        /// </summary>
        public static bool IsMYSQLBackup(int agenttype_id)
        {
            // One check covers both the Windows (10600–10680) and Linux (10681–10699) MySQL
            // ranges, as 10600–10699. This relies on the Linux range starting right after the
            // Windows one.
            return agenttype_id >= WINDOWS_MYSQL_BACKUP_START_INDEX && agenttype_id <= LINUX_MYSQL_BACKUP_END_INDEX;
        }

        /// <summary>
        /// Check whether the agent is an Oracle backup agent
        /// </summary>
        public static bool IsOracleBackup(int agenttype_id)
        {
            // One check covers the Windows and Linux Oracle constants together, as 10800–10899.
            return agenttype_id >= WINDOWS_ORACLE_BACKUP_START_INDEX && agenttype_id <= LINUX_ORACLE_BACKUP_END_INDEX;
        }

        /// <summary>
        /// Check whether the agent is a database backup agent
        /// </summary>
        public static bool IsDataBase(int agenttype_id)
        {
            // Database agents are MSSQL (10400–10499), MySQL (10600–10699) or Oracle
            // (10800–10899). IDs between those blocks are not databases.
            return IsMSSQLBackup(agenttype_id) || IsMYSQLBackup(agenttype_id) || IsOracleBackup(agenttype_id);
        }

        /// <summary>
        /// Check whether the agent is an Exchange backup agent
        /// </summary>
        public static bool IsExchange(int agenttype_id)
        {
            // The three Exchange ranges are contiguous, so this is true exactly for 15000–15012.
            return IsExchange2003(agenttype_id) || IsExchange2007(agenttype_id) || IsExchange2010(agenttype_id);
        }

        /// <summary>
        /// Check whether the agent is an Exchange 2003 backup agent
        /// </summary>
        public static bool IsExchange2003(int agenttype_id)
        {
            return agenttype_id >= WINDOWS_EXCHANGE2003_BACKUP_START_INDEX && agenttype_id <= WINDOWS_EXCHANGE2003_BACKUP_END_INDEX;
        }

        /// <summary>
        /// Check whether the agent is an Exchange 2007 backup agent
        /// </summary>
        public static bool IsExchange2007(int agenttype_id)
        {
            return agenttype_id >= WINDOWS_EXCHANGE2007_BACKUP_START_INDEX && agenttype_id <= WINDOWS_EXCHANGE2007_BACKUP_END_INDEX;
        }

        /// <summary>
        /// Check whether the agent is an Exchange 2010 backup agent
        /// </summary>
        public static bool IsExchange2010(int agenttype_id)
        {
            return agenttype_id >= WINDOWS_EXCHANGE2010_BACKUP_START_INDEX && agenttype_id <= WINDOWS_EXCHANGE2010_BACKUP_END_INDEX;
        }

        /// <summary>
        /// Check whether the agent is an Exchange Mailbox backup agent
        /// </summary>
        public static bool IsExchangeMailbox(int agenttype_id)
        {
            // The mailbox ranges are 15400–15401, 15405–15409 and 15410–15413. IDs 15402–15404
            // match none of them, so this returns false for them.
            return IsExchange2003Mailbox(agenttype_id) || IsExchange2007Mailbox(agenttype_id) || IsExchange2010Mailbox(agenttype_id);
        }

        /// <summary>
        /// Check whether the agent is an Exchange 2003 Mailbox backup agent
        /// </summary>
        public static bool IsExchange2003Mailbox(int agenttype_id)
        {
            return agenttype_id >= WINDOWS_EXCHANGE2003_MAILBOX_BACKUP_START_INDEX && agenttype_id <= WINDOWS_EXCHANGE2003_MAILBOX_BACKUP_END_INDEX;
        }

        /// <summary>
        /// Check whether the agent is an Exchange 2007 mailbox backup agent
        /// </summary>
        public static bool IsExchange2007Mailbox(int agenttype_id)
        {
            return agenttype_id >= WINDOWS_EXCHANGE2007_MAILBOX_BACKUP_START_INDEX && agenttype_id <= WINDOWS_EXCHANGE2007_MAILBOX_BACKUP_END_INDEX;
        }

        /// <summary>
        /// Check whether the agent is an Exchange 2010 Mailbox backup agent
        /// </summary>
        public static bool IsExchange2010Mailbox(int agenttype_id)
        {
            return agenttype_id >= WINDOWS_EXCHANGE2010_MAILBOX_BACKUP_START_INDEX && agenttype_id <= WINDOWS_EXCHANGE2010_MAILBOX_BACKUP_END_INDEX;
        }

        /// <summary>
        /// Check whether the agent is a SystemState backup agent
        /// </summary>
        public static bool IsSystemState(int agenttype_id)
        {
            // SystemState is 15106–15163 and BareMetal is 15206–15263. The two blocks do not
            // overlap.
            return agenttype_id >= WINDOWS_SYSTEMSTATE_BACKUP_START_INDEX && agenttype_id <= WINDOWS_SYSTEMSTATE_BACKUP_END_INDEX;
        }

        /// <summary>
        /// Check whether the agent is a BareMetal backup agent
        /// </summary>
        public static bool IsBareMetal(int agenttype_id)
        {
            return agenttype_id >= WINDOWS_BAREMETAL_BACKUP_START_INDEX && agenttype_id <= WINDOWS_BAREMETAL_BACKUP_END_INDEX;
        }

        /// <summary>
        /// Check whether the agent is a Windows agent
        /// </summary>
        public static bool IsWindowsAgent(int agenttype_id)
        {
            // Only the Windows-prefixed ranges are tested, with the full MSSQL span 10400–10599.
            // This is wider than IsMSSQLBackup. Linux-only constants, such as 10681–10699, are not
            // tested here.
            return (agenttype_id >= WINDOWS_FILE_START_INDEX && agenttype_id <= WINDOWS_FILE_END_INDEX) ||
                (agenttype_id >= WINDOWS_MSSQL_BACKUP_START_INDEX && agenttype_id <= WINDOWS_MSSQL_BACKUP_END_INDEX) ||
                (agenttype_id >= WINDOWS_MYSQL_BACKUP_START_INDEX && agenttype_id <= WINDOWS_MYSQL_BACKUP_END_INDEX) ||
                (agenttype_id >= WINDOWS_ORACLE_BACKUP_START_INDEX && agenttype_id <= WINDOWS_ORACLE_BACKUP_END_INDEX) ||
                (agenttype_id >= WINDOWS_EXCHANGE2003_BACKUP_START_INDEX && agenttype_id <= WINDOWS_EXCHANGE2003_BACKUP_END_INDEX) ||
                (agenttype_id >= WINDOWS_EXCHANGE2007_BACKUP_START_INDEX && agenttype_id <= WINDOWS_EXCHANGE2007_BACKUP_END_INDEX) ||
                (agenttype_id >= WINDOWS_EXCHANGE2010_BACKUP_START_INDEX && agenttype_id <= WINDOWS_EXCHANGE2010_BACKUP_END_INDEX) ||
                (agenttype_id >= WINDOWS_EXCHANGE2003_MAILBOX_BACKUP_START_INDEX && agenttype_id <= WINDOWS_EXCHANGE2003_MAILBOX_BACKUP_END_INDEX) ||
                (agenttype_id >= WINDOWS_EXCHANGE2007_MAILBOX_BACKUP_START_INDEX && agenttype_id <= WINDOWS_EXCHANGE2007_MAILBOX_BACKUP_END_INDEX) ||
                (agenttype_id >= WINDOWS_EXCHANGE2010_MAILBOX_BACKUP_START_INDEX && agenttype_id <= WINDOWS_EXCHANGE2010_MAILBOX_BACKUP_END_INDEX) ||
                (agenttype_id >= WINDOWS_SYSTEMSTATE_BACKUP_START_INDEX && agenttype_id <= WINDOWS_SYSTEMSTATE_BACKUP_END_INDEX) ||
                (agenttype_id >= WINDOWS_BAREMETAL_BACKUP_START_INDEX && agenttype_id <= WINDOWS_BAREMETAL_BACKUP_END_INDEX);
        }

        /// <summary>
        /// Check whether the agent is a Linux agent
        /// </summary>
        public static bool IsLinuxAgent(int agenttype_id)
        {
            // Only the Linux file range is tested. Linux MySQL and Oracle IDs are not counted as
            // Linux agents by this method.
            return agenttype_id >= LINUX_FILE_START_INDEX && agenttype_id <= LINUX_FILE_END_INDEX;
        }

        /// <summary>
        /// Check whether the agent is a MacOS agent
        /// </summary>
        public static bool IsMacOSAgent(int agenttype_id)
        {
            // Same range as IsMacFileAgent. Keep the two in step if the Mac range changes.
            return agenttype_id >= MAC_FILE_START_INDEX && agenttype_id <= MAC_FILE_END_INDEX;
        }

        /// <summary>
        /// Check whether the agent is a Windows 2003 agent
        /// </summary>
        public static bool IsWindows2003Agent(int agenttype_id)
        {
            // This is a list of single IDs, not ranges. A new matching agent type must be added
            // here by hand. The entries come from the Windows file, MSSQL, MySQL, Oracle, Exchange
            // 2003/2007, SystemState, BareMetal and Exchange 2003 mailbox ranges.
            return agenttype_id == 7 || agenttype_id == 57 || agenttype_id == 107 || agenttype_id == 157 ||
                   agenttype_id == 10402 || agenttype_id == 10442 || agenttype_id == 10602 || agenttype_id == 10652 || agenttype_id == 10802 || agenttype_id == 10852 ||
                   agenttype_id == 15000 || agenttype_id == 15001 || agenttype_id == 15005 || agenttype_id == 15006 || agenttype_id == 15107 || agenttype_id == 15157 ||
                   agenttype_id == 15207 || agenttype_id == 15257 || agenttype_id == 15400 || agenttype_id == 15401;
        }

        /// <summary>
        /// Check whether the agent is a BareMetal agent support VHD provisioning
        /// </summary>
        public static bool IsVHDSupported(int agenttype_id)
        {
            // These are exact IDs. 15161 and 15163 lie in the SystemState range; 15209–15263 lie
            // in the BareMetal range.
            return agenttype_id == 15161 || agenttype_id == 15163 || agenttype_id == 15209 || agenttype_id == 15211 || agenttype_id == 15259 || agenttype_id == 15261 || agenttype_id == 15262 || agenttype_id == 15263;
        }

        /// <summary>
        /// Check whether the agent is a Windows server agent
        /// </summary>
        public static bool IsWindowsServer(int agenttype_id)
        {
            // This is an explicit ID list, independent of the range constants. It can be true
            // where the range checks are not: 15013 lies past the Exchange 2010 end (15012), and
            // 15402–15404 lie in no mailbox range. Some IDs are listed more than once, which does
            // not change the result.
            if (agenttype_id == 7 || agenttype_id == 9 || agenttype_id == 11 || 
                agenttype_id == 57 || agenttype_id == 59 || agenttype_id == 62 || agenttype_id == 63 || 
                agenttype_id == 107 || agenttype_id == 109 || agenttype_id == 111 || agenttype_id == 157 || agenttype_id == 159 || agenttype_id == 162 || agenttype_id == 163 || 
                agenttype_id == 10404 || agenttype_id == 10444 || agenttype_id == 10604 || agenttype_id == 10654 ||
                agenttype_id == 10 || agenttype_id == 60 || agenttype_id == 110 || agenttype_id == 160 || agenttype_id == 10402 ||
                agenttype_id == 10405 || agenttype_id == 10406 || agenttype_id == 10442 || agenttype_id == 10445 || agenttype_id == 10446 ||
                agenttype_id == 10602 || agenttype_id == 10605 || agenttype_id == 10606 || agenttype_id == 10652 || agenttype_id == 10655 ||
                agenttype_id == 10656 || agenttype_id == 10802 || agenttype_id == 10805 || agenttype_id == 10855 || agenttype_id == 61 || agenttype_id == 161 ||
                agenttype_id == 10446 || agenttype_id == 10447 || agenttype_id == 10448 || agenttype_id == 10656 || agenttype_id == 10657 || agenttype_id == 10852 ||
                agenttype_id == 10855 || agenttype_id == 10856 || agenttype_id == 8 || agenttype_id == 58 || agenttype_id == 108 || agenttype_id == 158 || agenttype_id == 10403 ||
                agenttype_id == 10443 || agenttype_id == 10603 || agenttype_id == 10653 || agenttype_id == 15000 || agenttype_id == 15001 || agenttype_id == 15005 || agenttype_id == 15006 ||
                agenttype_id == 15007 || agenttype_id == 15008 || agenttype_id == 15009 || agenttype_id == 15010 || agenttype_id == 15011 || agenttype_id == 15012 ||
                agenttype_id == 15013 || agenttype_id == 15106 || agenttype_id == 15107 || agenttype_id == 15108 || agenttype_id == 15109 || agenttype_id == 15110 || agenttype_id == 15111 ||
                agenttype_id == 15156 || agenttype_id == 15157 || agenttype_id == 15158 || agenttype_id == 15159 || agenttype_id == 15160 || agenttype_id == 15161 || agenttype_id == 15162 ||
                agenttype_id == 15163 || agenttype_id == 15207 || agenttype_id == 15210 || agenttype_id == 15257 || agenttype_id == 15260 || agenttype_id == 15261 || agenttype_id == 15263 ||
                agenttype_id == 15400 || agenttype_id == 15401 || agenttype_id == 15402 || agenttype_id == 15403 || agenttype_id == 15404 || agenttype_id == 15405 || agenttype_id == 15406 ||
                agenttype_id == 15407 || agenttype_id == 15408 || agenttype_id == 15409 || agenttype_id == 15410 || agenttype_id == 15411 || agenttype_id == 15412  || agenttype_id == 15413) 
            {
                return true;
            }

            return false;
        }
    }
}
