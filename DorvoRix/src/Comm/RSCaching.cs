/*
 * Wraps an Enterprise Library cache manager as a process-wide string cache whose entries are
 * addressed by a category prefix and a key joined with an underscore. Every operation first reads
 * the CacheSwith app setting and does nothing when it is missing, empty or "off" in any letter
 * case. In that case get returns null and add and both removes are no-ops. A Hashtable of added
 * keys, locked on itself, mirrors what was stored so that a whole category can be evicted by
 * prefix.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Caching;

namespace DorvoRix.Comm
{
    class RSCaching
    {
        /// <summary>
        /// Category prefixes passed as the category argument; with the underscore joiner, category
        /// "RSU" and key "7" give the cache key "RSU_7".
        /// </summary>
        public static string CacheKey_Header_Community = "RSC";
        public static string CacheKey_Header_Ring = "RSR";
        public static string CacheKey_Header_DataAgent = "RSA";
        public static string CacheKey_Header_DataServer = "RSV";
        public static string CacheKey_Header_Schedule = "RSS";
        public static string CacheKey_Header_User = "RSU";
        public static string CacheKey_Header_MountPath = "RSM";
        public static string CacheKey_Header_Event = "RSE";
        public static string CacheKey_Header_TaskHistory = "RST";
        public static string CacheKey_Header_DataSet = "RSD";

        private static CacheManager cacheManager = CacheFactory.GetCacheManager("DraneVel Cache");
        /// <summary>
        /// Maps each added composite key to itself; it is the only record that remove(category)
        /// scans.
        /// </summary>
        private static Hashtable keys = new Hashtable();

        internal static string get(string category, string key)
        {
            // Any value other than "off", such as "on" or "1", enables caching.
            string cacheswitch = ConfigurationSettings.AppSettings["CacheSwith"];
            if (string.IsNullOrEmpty(cacheswitch) || cacheswitch.ToLower().Equals("off"))
                return null;

            string catekey = category + "_" + key;
            string cachevalue = (string)cacheManager.GetData(catekey);
            lock (keys)
            {
                // A null read for a tracked key means the cache manager no longer holds it, so the
                // tracking entry is dropped.
                if (cachevalue == null && keys.ContainsKey(catekey))
                {
                    keys.Remove(catekey);
                }
            }
            return cachevalue;
        }

        internal static void add(string category, string key, string data)
        {
            string cacheswitch = ConfigurationSettings.AppSettings["CacheSwith"];
            if (string.IsNullOrEmpty(cacheswitch) || cacheswitch.ToLower().Equals("off"))
                return;

            string catekey = category + "_" + key;
            cacheManager.Add(catekey, data);
            lock (keys)
            {
                // The duplicate check keeps a repeated add of the same key from making
                // Hashtable.Add throw.
                if (!keys.ContainsKey(catekey))
                    keys.Add(catekey, catekey);
            }
        }

        internal static void remove(string category, string key)
        {
            string cacheswitch = ConfigurationSettings.AppSettings["CacheSwith"];
            if (string.IsNullOrEmpty(cacheswitch) || cacheswitch.ToLower().Equals("off"))
                return;

            string catekey = category + "_" + key;
            cacheManager.Remove(catekey);
            lock (keys)
            {
                if (keys.ContainsKey(catekey))
                    keys.Remove(catekey);
            }
        }

        internal static void remove(string category)
        {
            string cacheswitch = ConfigurationSettings.AppSettings["CacheSwith"];
            if (string.IsNullOrEmpty(cacheswitch) || cacheswitch.ToLower().Equals("off"))
                return;
            List<string> lkeys = new List<string>();
            lock (keys)
            {
                foreach (object okey in keys.Keys)
                {
                    string skey = okey.ToString();
                    // Prefix match on the category alone, so category "RSD" removes both "RSD_1"
                    // and "RSD_abc".
                    if (skey.StartsWith(category))
                    {
                        cacheManager.Remove(keys[okey].ToString());
                        lkeys.Add(skey);
                    }
                }
                // Removal from the Hashtable waits for a second loop because changing it while
                // enumerating Keys throws.
                foreach (string removekey in lkeys)
                {
                    keys.Remove(removekey);
                }
            }
        }
    }
}
