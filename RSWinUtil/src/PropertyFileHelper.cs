/*
 * Reads a text file of key=value lines into a Properties map. Load reads the file line by line,
 * splits each line at its first '=' and hands the pair to Add, which replaces any earlier value,
 * so the last occurrence of a key wins. Lines without '=' are skipped. GetProperty returns an
 * empty string for a missing key rather than null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace RSWinUtil
{
    public class Properties
    {
            private Dictionary<string, string> props;

            public Properties()
            {
                props = new Dictionary<string, string>();
            }

            public string GetProperty(string name)
            {
                if (props.ContainsKey(name))
                    return props[name];
                else
                    return "";
            }

            public void  Add(string name, string value)
            {
                if (props.ContainsKey(name))
                    props.Remove(name);
                    props.Add(name, value);
            }

    }

    public class PropertyFileHelper
    {

        public static Properties Load(string propertyFileName)
        {

            Properties properties = new Properties();

            using (TextReader tr = File.OpenText(propertyFileName))
            {

                string eachLine = tr.ReadLine();
                while (eachLine != null)
                {
                    if (eachLine.Contains("="))
                    {
                        // Only the first '=' splits the line, so "a=b=c" gives key "a" and value
                        // "b=c". Neither part is trimmed, and a line starting with '=' yields an
                        // empty key.
                        int posOfequal = eachLine.IndexOf('=');

                        string key = eachLine.Substring(0, posOfequal);
                        string val = eachLine.Substring(posOfequal + 1);

                        properties.Add(key, val);
                    }

                    eachLine = tr.ReadLine();
                }
            }
            return properties;
        }


    }
}
