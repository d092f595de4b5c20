/*
 * Turns the license XML returned by the server into typed lists of licensed and used counts per
 * agent type, data server, data agent, full-text indexer and user entry, and sends new activation
 * keys to the server. getLicense issues the license-check request and returns the raw
 * acknowledgement XML, which is the input the parsers expect. Each parser loads that XML twice.
 * The first pass creates one item per license node with its licensed count and used set to 0. The
 * second reads usage nodes and copies their used value onto items with a matching id or
 * os_category.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using RSWinConnection;
using RSWinXml;
namespace DorvoRix.Comm
{
    /// <summary>
    /// Request sending, response receipt, getUserID and lastEventCode come from RSBase.
    /// </summary>
    class RSLicense : RSBase
    {
        /// <summary>
        /// 通过license xml解析得到RX_agent_license对象列表
        /// </summary>
        /// <param name="licenseXml">license xml</param>
        internal List<RX_agent_license> getAgentLicense(string licenseXml)
        {
            // Null or empty input yields null rather than an empty list, so callers must check for
            // null; malformed XML makes LoadXml throw.
            if(string.IsNullOrEmpty(licenseXml))
                return null;
            List<RX_agent_license> alicenses = new List<RX_agent_license>();
            //license xml中Agent节点
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(licenseXml);
            XPathNavigator nav = doc.CreateNavigator();
            // Selects license nodes named after the agent type node anywhere in the document; each
            // carries id and licensed attributes.
            XPathExpression expr = nav.Compile("//" + RX_agenttype.NodeName);
            XPathNodeIterator it = nav.Select(expr);
            if (it.Count > 0)
            {
                RSDataAgent dataagent = new RSDataAgent();
                // The agent type list is fetched from the server only when at least one agent
                // license node exists; it supplies the name and OS details for each type id.
                string strataagenttype = dataagent.getAgentTypeList(null);
                // Keyed by the type id string, which is compared verbatim with the id attribute
                // read below.
                Dictionary<string, RX_agenttype> ragenttypessupportrecover = RX_agenttype.fromXml2List(strataagenttype);
                while (it.MoveNext())
                {
                    string itemid = it.Current.GetAttribute(RX_agenttype.AttributeKey.id.ToString(), string.Empty).ToString();
                    string licensenum = it.Current.GetAttribute(RX_agenttype.AttributeKey.licensed.ToString(), string.Empty).ToString(); ;
                    // License nodes whose id has no entry in the fetched type list are skipped, so
                    // the result can hold fewer items than the XML has nodes.
                    if (ragenttypessupportrecover.ContainsKey(itemid))
                    {
                        RX_agent_license item = new RX_agent_license();
                        // GetAttribute returns an empty string for a missing attribute, so a
                        // missing or non-numeric licensed or id value makes int.Parse throw a
                        // FormatException.
                        item.P_licensed = int.Parse(licensenum);
                        item.P_id = int.Parse(itemid);
                        item.P_name = ragenttypessupportrecover[itemid].P_name;
                        item.P_os_arch = ragenttypessupportrecover[itemid].P_os_arch;
                        item.P_os_category = ragenttypessupportrecover[itemid].P_os_category;
                        item.P_os_name = ragenttypessupportrecover[itemid].P_os_name;
                        item.P_os_version = ragenttypessupportrecover[itemid].P_os_version;
                        // Starts at 0 so types without a usage node report no use.
                        item.P_used = 0;
                        alicenses.Add(item);
                    }
                }
            }
            //tomcat XML中Agent占用量
            XmlDocument doctomcat = new XmlDocument();
            doctomcat.LoadXml(licenseXml);
            XPathNavigator navtomcat = doctomcat.CreateNavigator();
            // The second pass over the same XML finds usage nodes, named after the license type,
            // whose id and used attributes are matched back to the items built above.
            XPathExpression exprtomcat = navtomcat.Compile("//" + RX_agent_license.NodeName);
            XPathNodeIterator ittomcat = navtomcat.Select(exprtomcat);
            if (ittomcat.Count > 0)
            {
                while (ittomcat.MoveNext())
                {
                    string usedid = ittomcat.Current.GetAttribute("id", string.Empty).ToString();
                    string usednum = ittomcat.Current.GetAttribute("used", string.Empty).ToString();
                    foreach (RX_agent_license agentlicense in alicenses)
                    {
                        // Ids are compared as strings ignoring case, so item id 12 matches id
                        // "12". A usage node with an empty used value leaves the count unchanged,
                        // and if several usage nodes share an id the last one wins.
                        if (agentlicense.P_id.ToString().ToUpper().Equals(usedid.ToUpper()) && !string.IsNullOrEmpty(usednum))
                        {
                            agentlicense.P_used = int.Parse(usednum);
                        }
                    }
                }
            }
            return alicenses;
        }
        /// <summary>
        /// 通过license xml解析得到RX_dataserver_license对象列表
        /// </summary>
        /// <param name="licenseXml">license xml</param>
        internal List<RX_dataserver_license> getDataServerLicense(string licenseXml)
        {
            // Same null-on-empty contract as getAgentLicense, but every data server node becomes
            // an item with no lookup against a type list.
            if (string.IsNullOrEmpty(licenseXml))
                return null;
            List<RX_dataserver_license> alicenses = new List<RX_dataserver_license>();
            //license xml中dataserver节点
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(licenseXml);
            XPathNavigator nav = doc.CreateNavigator();
            XPathExpression expr = nav.Compile("//" + RX_dataserver.NodeName);
            XPathNodeIterator it = nav.Select(expr);
            if (it.Count > 0)
            {
                while (it.MoveNext())
                {
                    // Items are identified only by os_category; repeated categories produce
                    // repeated items, and one usage node then updates all of them.
                    string itemosc = it.Current.GetAttribute("os_category", string.Empty).ToString();
                    string licensenum = it.Current.GetAttribute("licensed", string.Empty).ToString();
                    RX_dataserver_license item = new RX_dataserver_license();
                    // A missing or non-numeric licensed attribute throws here.
                    item.P_licensed = int.Parse(licensenum);
                    item.P_os_category = itemosc;
                    item.P_used = 0;
                    alicenses.Add(item);
                }
            }
            //tomcat XML中dataserver占用量
            XmlDocument doctomcat = new XmlDocument();
            doctomcat.LoadXml(licenseXml);
            XPathNavigator navtomcat = doctomcat.CreateNavigator();
            XPathExpression exprtomcat = navtomcat.Compile("//" + RX_dataserver_license.NodeName);
            XPathNodeIterator ittomcat = navtomcat.Select(exprtomcat);
            if (ittomcat.Count > 0)
            {
                while (ittomcat.MoveNext())
                {
                    string usedosc = ittomcat.Current.GetAttribute("os_category", string.Empty).ToString();
                    string usednum = ittomcat.Current.GetAttribute("used", string.Empty).ToString();
                    foreach (RX_dataserver_license serverlicense in alicenses)
                    {
                        // Matching ignores case, so a usage node with os_category "linux" sets
                        // P_used on an item read as "Linux". P_os_category comes from GetAttribute
                        // and is never null here.
                        if (serverlicense.P_os_category.ToUpper().Equals(usedosc.ToUpper()) && !string.IsNullOrEmpty(usednum))
                        {
                            serverlicense.P_used = int.Parse(usednum);
                        }
                    }
                }
            }
            return alicenses;
        }
        /// <summary>
        /// 通过license xml解析得到RX_dataagent_license对象列表
        /// </summary>
        /// <param name="licenseXml">license xml</param>
        /// <returns>RX_dataagent_license对象列表</returns>
        internal List<RX_dataagent_license> getDataAgentLicense(string licenseXml)
        {
            // Same two-pass layout and null-on-empty contract as getDataServerLicense, over data
            // agent nodes and their usage nodes.
            if (string.IsNullOrEmpty(licenseXml))
                return null;
            List<RX_dataagent_license> alicenses = new List<RX_dataagent_license>();
            //license xml中dataagent节点
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(licenseXml);
            XPathNavigator nav = doc.CreateNavigator();
            XPathExpression expr = nav.Compile("//" + RX_dataagent.NodeName);
            XPathNodeIterator it = nav.Select(expr);
            if (it.Count > 0)
            {
                while (it.MoveNext())
                {
                    string itemosc = it.Current.GetAttribute("os_category", string.Empty).ToString();
                    string licensenum = it.Current.GetAttribute("licensed", string.Empty).ToString();
                    RX_dataagent_license item = new RX_dataagent_license();
                    // A missing or non-numeric licensed attribute throws here.
                    item.P_licensed = int.Parse(licensenum);
                    item.P_os_category = itemosc;
                    item.P_used = 0;
                    alicenses.Add(item);
                }
            }
            //tomcat XML中dataagent占用量
            XmlDocument doctomcat = new XmlDocument();
            doctomcat.LoadXml(licenseXml);
            XPathNavigator navtomcat = doctomcat.CreateNavigator();
            XPathExpression exprtomcat = navtomcat.Compile("//" + RX_dataagent_license.NodeName);
            XPathNodeIterator ittomcat = navtomcat.Select(exprtomcat);
            if (ittomcat.Count > 0)
            {
                while (ittomcat.MoveNext())
                {
                    string usedosc = ittomcat.Current.GetAttribute("os_category", string.Empty).ToString();
                    string usednum = ittomcat.Current.GetAttribute("used", string.Empty).ToString();
                    foreach (RX_dataagent_license serverlicense in alicenses)
                    {
                        // Case-insensitive os_category match; an empty used value is skipped, and
                        // a later matching node overwrites an earlier one.
                        if (serverlicense.P_os_category.ToUpper().Equals(usedosc.ToUpper()) && !string.IsNullOrEmpty(usednum))
                        {
                            serverlicense.P_used = int.Parse(usednum);
                        }
                    }
                }
            }
            return alicenses;
        }
        /// <summary>
        /// 通过license xml解析得到RX_ftindexer_license对象列表
        /// </summary>
        /// <param name="licenseXml">license xml</param>
        /// <returns>RX_ftindexer_license对象列表</returns>
        internal List<RX_ftindexer_license> getFTIndexerLicense(string licenseXml)
        {
            // Same two-pass layout and null-on-empty contract as the other parsers, over full-text
            // indexer nodes.
            if (string.IsNullOrEmpty(licenseXml))
                return null;
            List<RX_ftindexer_license> alicenses = new List<RX_ftindexer_license>();
            //license xml中ftindexing节点
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(licenseXml);
            XPathNavigator nav = doc.CreateNavigator();
            // Unlike the other parsers, the license node name is the literal "ftindexing" rather
            // than a NodeName constant.
            XPathExpression expr = nav.Compile("//ftindexing");
            XPathNodeIterator it = nav.Select(expr);
            if (it.Count > 0)
            {
                while (it.MoveNext())
                {
                    string itemosc = it.Current.GetAttribute("os_category", string.Empty).ToString();
                    string licensenum = it.Current.GetAttribute("licensed", string.Empty).ToString();
                    RX_ftindexer_license item = new RX_ftindexer_license();
                    // A missing or non-numeric licensed attribute throws here.
                    item.P_licensed = int.Parse(licensenum);
                    item.P_os_category = itemosc;
                    item.P_used = 0;
                    alicenses.Add(item);
                }
            }
            //tomcat XML中ftindexer占用量
            XmlDocument doctomcat = new XmlDocument();
            doctomcat.LoadXml(licenseXml);
            XPathNavigator navtomcat = doctomcat.CreateNavigator();
            XPathExpression exprtomcat = navtomcat.Compile("//" + RX_ftindexer_license.NodeName);
            XPathNodeIterator ittomcat = navtomcat.Select(exprtomcat);
            if (ittomcat.Count > 0)
            {
                while (ittomcat.MoveNext())
                {
                    string usedosc = ittomcat.Current.GetAttribute("os_category", string.Empty).ToString();
                    string usednum = ittomcat.Current.GetAttribute("used", string.Empty).ToString();
                    foreach (RX_ftindexer_license serverlicense in alicenses)
                    {
                        // Matched by os_category ignoring case, as in the data server and data
                        // agent parsers.
                        if (serverlicense.P_os_category.ToUpper().Equals(usedosc.ToUpper()) && !string.IsNullOrEmpty(usednum))
                        {
                            serverlicense.P_used = int.Parse(usednum);
                        }
                    }
                }
            }
            return alicenses;
        }
        /// <summary>
        /// 通过license xml解析得到RX_user_license对象列表
        /// </summary>
        /// <param name="licenseXml">license xml</param>
        /// <returns>RX_user_license对象列表</returns>
        internal List<RX_user_license> getUserLicense(string licenseXml)
        {
            // Users are keyed by the id attribute kept as a string, not parsed as a number and not
            // matched by os_category.
            if (string.IsNullOrEmpty(licenseXml))
                return null;
            List<RX_user_license> alicenses = new List<RX_user_license>();
            //license xml中users节点
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(licenseXml);
            XPathNavigator nav = doc.CreateNavigator();
            XPathExpression expr = nav.Compile("//" + RX_users.NodeName);
            XPathNodeIterator it = nav.Select(expr);
            if (it.Count > 0)
            {
                while (it.MoveNext())
                {
                    string licensenum = it.Current.GetAttribute("licensed", string.Empty).ToString();
                    string userid = it.Current.GetAttribute("id", string.Empty).ToString();
                    RX_user_license item = new RX_user_license();
                    // A missing or non-numeric licensed attribute throws here, while a missing id
                    // is stored as an empty string.
                    item.P_licensed = int.Parse(licensenum);
                    item.P_id = userid;
                    item.P_used = 0;                    
                    alicenses.Add(item);
                }
            }
            //tomcat XML中user占用量
            XmlDocument doctomcat = new XmlDocument();
            doctomcat.LoadXml(licenseXml);
            XPathNavigator navtomcat = doctomcat.CreateNavigator();
            XPathExpression exprtomcat = navtomcat.Compile("//" + RX_user_license.NodeName);
            XPathNodeIterator ittomcat = navtomcat.Select(exprtomcat);
            if (ittomcat.Count > 0)
            {
                while (ittomcat.MoveNext())
                {
                    string usedid = ittomcat.Current.GetAttribute("id", string.Empty).ToString();
                    string usednum = ittomcat.Current.GetAttribute("used", string.Empty).ToString();
                    foreach (RX_user_license serverlicense in alicenses)
                    {
                        // Case-insensitive string comparison of ids; an item and a usage node both
                        // lacking an id match, since both hold the empty string.
                        if (serverlicense.P_id.ToUpper().Equals(usedid.ToUpper()) && !string.IsNullOrEmpty(usednum))
                        {
                            serverlicense.P_used = int.Parse(usednum);
                        }
                    }
                }
            }
            return alicenses;
        }
        /// <summary>
        /// 获取Tomcat服务端License Info
        /// </summary>
        /// <returns>返回xml格式的License XML</returns>
        internal string getLicense()
        {
            // Sends the license check with an empty body; a nonzero code from sending means no
            // response is read and null is returned.
            lastEventCode = sendRequest((ushort)TaldeDor.RSMessageID.cmd_console_license_check, "");
            if (lastEventCode != 0)
            {
                return null;
            }
            string strack = receiveResponse();
            // The server's event_code attribute, when present, replaces the send result, so a
            // successful send followed by a nonzero server code still returns null.
            RX_ack ack = new RX_ack(strack);
            if (ack != null && ack.GetAttribute(RX_ack.AttributeKey.event_code.ToString()) != null)
                lastEventCode = int.Parse(ack.GetAttribute(RX_ack.AttributeKey.event_code.ToString()));
            if (lastEventCode != 0)
            {
                return null;
            }
            // Returns the whole acknowledgement text, which holds both the license and the usage
            // nodes the parsers read.
            return strack;
        }
        /// <summary>
        /// 应用激活码
        /// </summary>
        /// <param name="key">激活码</param>
        /// <param name="licenseBytes">导入的License文件字节数组</param>
        internal int applyLicense(string key, byte[] licenseBytes)
        {
            // The update request carries the current user id and the activation key as attributes,
            // while the license file bytes travel as a separate data message.
            RX_console_license_update option = new RX_console_license_update();
            option.SetAttribute(RX_console_license_update.AttributeKey.userid.ToString(), getUserID());
            option.SetAttribute(RX_console_license_update.AttributeKey.license.ToString(), key);
            sendAndReceiveAck((ushort)TaldeDor.RSMessageID.cmd_console_license_update, option.ToXml(), (ushort)TaldeDor.RSMessageID.data_console_license_update, licenseBytes);
            // Returns lastEventCode as sendAndReceiveAck left it; getLicense in this class treats
            // 0 as success.
            return lastEventCode;
        }
    }
}
