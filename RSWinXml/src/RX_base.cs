/*
 * Keeps the attributes of one XML element by name and turns them back into element text. Values
 * come in through SetAttribute or through parsing: ForEachElement walks a fragment with XmlReader,
 * Load copies each matching element's attributes, and the parsed set marks those names so
 * WriteStartElement escapes them again. GetAttribute resolves a name by direct match, then by
 * toggling the P_ prefix, then through the subclass's Aliases groups. GetLong, GetTime and the
 * subclasses' typed properties build on GetAttribute.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace RSWinXml
{
    public enum eRX_platform
    {
        windows = 1,
        dotnet = 2
    }

    /// <summary>
    /// An attribute bag bound to one XML element named NodeName. Values are stored as given
    /// (callers escape with FormatXml before setting) and come back unescaped when parsed;
    /// parsed values are escaped again when written.
    /// Names match without regard to case; "P_x" and "x" name the same datum, and a class may
    /// name further spellings of one datum in Aliases.
    /// </summary>
    public abstract class RX_base
    {
        /// <summary>
        /// Records each name in its first-seen spelling and in insertion order, which is the order
        /// WriteStartElement writes them.
        /// </summary>
        private readonly List<string> names = new List<string>();
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Holds the names whose stored value came from parsed XML and is therefore unescaped.
        /// SetAttribute clears the mark, so Load and the navigator constructor add it only after
        /// setting the value.
        /// </summary>
        private readonly HashSet<string> parsed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        protected abstract string Name { get; }

        protected virtual string[][] Aliases { get { return null; } }

        protected RX_base()
        {
        }

        protected RX_base(string xml)
        {
            // Loads only the first element named Name, because the callback returns false to stop.
            // Null, empty or malformed XML leaves the bag empty.
            ForEachElement(xml, Name, reader => { Load(reader); return false; });
        }

        protected RX_base(XPathNavigator node)
        {
            if (node == null) return;
            // Works on a clone so the caller's navigator keeps its position.
            node = node.Clone();
            if (node.MoveToFirstAttribute())
            {
                do { SetAttribute(node.Name, node.Value); parsed.Add(node.Name); } while (node.MoveToNextAttribute());
            }
        }

        public void SetAttribute(string name, string value)
        {
            // The check ignores case, so setting "ID" after "id" replaces the value but keeps "id"
            // as the spelling that is written.
            if (!values.ContainsKey(name)) names.Add(name);
            values[name] = value;
            parsed.Remove(name);
        }

        public string GetAttribute(string name)
        {
            string value;
            if (values.TryGetValue(name, out value)) return value;
            // For example, "P_name" falls back to "name" and "name" falls back to "P_name". The
            // prefix test ignores case, so "p_name" also falls back to "name".
            string other = name.StartsWith("P_", StringComparison.OrdinalIgnoreCase) ? name.Substring(2) : "P_" + name;
            if (values.TryGetValue(other, out value)) return value;
            if (Aliases == null) return null;
            string bare = name.StartsWith("P_", StringComparison.OrdinalIgnoreCase) ? name.Substring(2) : name;
            foreach (string[] group in Aliases)
            {
                // A group applies when it contains the bare name. Its spellings are then tried in
                // group order, each plain and with P_, so an earlier spelling wins when several
                // are present, and later groups are searched if nothing matches.
                if (Array.FindIndex(group, g => string.Equals(g, bare, StringComparison.OrdinalIgnoreCase)) < 0) continue;
                foreach (string alias in group)
                {
                    if (values.TryGetValue(alias, out value) || values.TryGetValue("P_" + alias, out value)) return value;
                }
            }
            return null;
        }

        public string WriteStartElement()
        {
            var sb = new StringBuilder("<").Append(Name);
            foreach (string name in names)
            {
                // Null values are left out. Parsed values are escaped again, so a parsed a&b is
                // written as a&amp;b, while values that were set are written exactly as given.
                if (values[name] != null) sb.Append(' ').Append(name).Append("=\"").Append(parsed.Contains(name) ? FormatXml(values[name]) : values[name]).Append('"');
            }
            return sb.Append('>').ToString();
        }

        public string WriteEndElement()
        {
            return "</" + Name + ">";
        }

        public virtual string ToXml()
        {
            return WriteStartElement() + WriteEndElement();
        }

        public static string FormatXml(string s)
        {
            if (s == null) return null;
            // & is replaced first so that the entities added afterwards are not escaped a second
            // time.
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&apos;");
        }

        public string FormatBytes(long bytes)
        {
            string[] units = { "B", "KB", "MB", "GB", "TB", "PB" };
            double size = bytes;
            int unit = 0;
            // For example, 1536 divides once to 1.5 and prints "1.5 KB", while 1023 stays as "1023
            // B". Division stops at PB, and Abs lets negative sizes scale the same way.
            while (Math.Abs(size) >= 1024 && unit < units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            return unit == 0 ? bytes + " B" : size.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + " " + units[unit];
        }

        protected long GetLong(string name)
        {
            long value;
            // Missing and non-numeric values both read as 0.
            return long.TryParse(GetAttribute(name), out value) ? value : 0;
        }

        /// <summary>Times travel as Unix epoch milliseconds; a missing or zero time is DateTime.MinValue.</summary>
        protected DateTime GetTime(string name)
        {
            long ms = GetLong(name);
            return ms <= 0 ? DateTime.MinValue : new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(ms).ToLocalTime();
        }

        protected void SetTime(string name, DateTime value)
        {
            // MinValue is written as 0 so that GetTime returns MinValue again. Other times are
            // converted to UTC, measured from the Unix epoch and truncated to whole milliseconds;
            // times before the epoch become negative and read back as MinValue.
            long ms = value == DateTime.MinValue ? 0 : (long)(value.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
            SetAttribute(name, ms.ToString());
        }

        private void Load(XmlReader reader)
        {
            if (reader.MoveToFirstAttribute())
            {
                do { SetAttribute(reader.Name, reader.Value); parsed.Add(reader.Name); } while (reader.MoveToNextAttribute());
                // Moves the reader back to the element node so the caller's next Read continues
                // into the element's content.
                reader.MoveToElement();
            }
        }

        /// <summary>Calls found for each element named name, in document order, until it returns false. Never throws.</summary>
        private static void ForEachElement(string xml, string name, Func<XmlReader, bool> found)
        {
            if (string.IsNullOrEmpty(xml)) return;
            try
            {
                var settings = new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment, DtdProcessing = DtdProcessing.Ignore };
                using (var reader = XmlReader.Create(new StringReader(xml), settings))
                {
                    while (reader.Read())
                    {
                        // Element names are matched case-sensitively, unlike attribute names, and
                        // nested descendants with the same name are visited too.
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == name && !found(reader)) return;
                    }
                }
            }
            catch (XmlException)
            {
            }
        }

        protected static List<T> ListOf<T>(string xml, string name) where T : RX_base, new()
        {
            var list = new List<T>();
            // Each matching element becomes a new T, added in document order. Elements read before
            // a parse error stay in the list.
            ForEachElement(xml, name, reader => { var item = new T(); item.Load(reader); list.Add(item); return true; });
            return list;
        }

        protected static Dictionary<string, T> DictionaryOf<T>(string xml, string name, string key) where T : RX_base, new()
        {
            var map = new Dictionary<string, T>();
            foreach (T item in ListOf<T>(xml, name))
            {
                // The key is read through GetAttribute, so aliases apply. A missing key maps to
                // "", a later duplicate replaces the earlier item, and keys compare
                // case-sensitively.
                map[item.GetAttribute(key) ?? ""] = item;
            }
            return map;
        }
    }
}
