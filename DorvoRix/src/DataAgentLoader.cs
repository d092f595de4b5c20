/*
 * Requests XML text from Comm.RSDataAgent and turns it into RX_ wrapper objects for data agents,
 * agents, datasets, agent types and file-system paths. Each method parses the reply into a new
 * XmlDocument, compiles a descendant XPath expression with one or two ascending text sort keys,
 * and wraps a Clone of each matched node. The Load overloads return progressively deeper nested
 * arrays: agents are grouped under data agents by dataagent_id, and datasets under agents by
 * agent_id. Every method ends in an empty catch, so on any failure callers get whatever the out
 * values held at that moment. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

using CynoFen;
using RSWinConnection;
using TaldeDor;
using RSWinUtil;
using RSWinXml;

namespace DorvoRix
{
    class DataAgentLoader
    {
        /// <summary>
        /// Both lists are created before the try, so callers always get non-null lists, empty if
        /// the request or parse fails. One reply holds two groups of agent types: those under an
        /// "all" element and those under an "installed" element.
        /// </summary>
        internal static void LoadAgentTypes(string dataagent_id, out List<RX_agenttype> installedAgentTypes, out List<RX_agenttype> allAgentTypes)
        {
            allAgentTypes = new List<RX_agenttype>();
            installedAgentTypes = new List<RX_agenttype>();
            try
            {
                string agentTypeList = new Comm.RSDataAgent().getAgentTypeList(dataagent_id);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(agentTypeList);
                XPathNavigator docNav = doc.CreateNavigator();

                // "//all/" plus the node name matches agent-type elements that are direct children
                // of any "all" element anywhere in the document.
                XPathExpression atAllPath =
                            docNav.Compile("//" + "all/" + RX_agenttype.NodeName);
                // XmlDataType.Text compares names as strings, not numbers, so "type10" sorts
                // before "type2".
                atAllPath.AddSort("@" + RX_agenttype.AttributeKey.name.ToString(), XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);
                XPathNodeIterator atAllIterator = docNav.Select(atAllPath);
                RX_agenttype atElement;
                while (atAllIterator.MoveNext())
                {
                    // Current is repositioned by each MoveNext, so a Clone is taken to give each
                    // wrapper its own fixed position on its node.
                    atElement = new RX_agenttype(atAllIterator.Current.Clone());
                    allAgentTypes.Add(atElement);
                }

                // Same query and sort as above, but under "installed"; a type listed in both
                // groups produces two separate wrapper objects.
                XPathExpression atInstalledPath =
                        docNav.Compile("//" + "installed/" + RX_agenttype.NodeName);
                atInstalledPath.AddSort("@" + RX_agenttype.AttributeKey.name.ToString(), XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);
                XPathNodeIterator atInstalledIterator = docNav.Select(atInstalledPath);
                while (atInstalledIterator.MoveNext())
                {
                    RX_agenttype at = new RX_agenttype(atInstalledIterator.Current.Clone());
                    installedAgentTypes.Add(at);
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns the first data agent matching dataagent_id, ordered by dataagent_name, or null
        /// when the reply is null, holds no data agent element, or any step throws.
        /// </summary>
        internal static RX_dataagent GetDataAgent(string dataagent_id)
        {
            try
            {
                // Passes string.Empty rather than null as the second argument, unlike the Load
                // overloads, which pass null for both.
                string dataAgentList = new Comm.RSDataAgent().getDataAgentList(dataagent_id, string.Empty);
                if (dataAgentList == null)
                { return null; }
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(dataAgentList);
                XPathNavigator docNav = doc.CreateNavigator();
                XPathExpression dataAgentPath =
                            docNav.Compile("//" + RX_dataagent.NodeName);
                dataAgentPath.AddSort("@" + RX_dataagent.AttributeKey.dataagent_name.ToString(), XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);
                XPathNodeIterator dataAgentIterator = docNav.Select(dataAgentPath);
                // Reading Count does not advance this iterator, so the MoveNext below still lands
                // on the first sorted node.
                int dataAgentCount = dataAgentIterator.Count;
                if (dataAgentCount <= 0)
                {
                    RSLogger.WriteLog(LogSeverity.warn, "no dataagent is found");
                    return null;
                }
                // With Count above zero this is expected to succeed; the null return below then
                // covers only the exception path.
                if (dataAgentIterator.MoveNext())
                {
                    return new RX_dataagent(dataAgentIterator.Current.Clone());
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Builds three aligned levels: agents[j] belongs to dataagents[j], and datasets[j][k]
        /// belongs to agents[j][k]. On failure before allocation, dataagents stays an empty array
        /// while agents and datasets stay null, so callers must check those two for null.
        /// </summary>
        internal static void Load(out RX_dataagent[] dataagents, out RX_agent[][] agents, out RX_dataset[][][] datasets)
        {
            dataagents = new RX_dataagent[0];
            agents = null;
            datasets = null;
            try
            {
                string dataAgentList = new Comm.RSDataAgent().getDataAgentList(null, null);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(dataAgentList);
                XPathNavigator docNav = doc.CreateNavigator();
                XPathExpression dataAgentPath =
                            docNav.Compile("//" + RX_dataagent.NodeName);
                dataAgentPath.AddSort("@" + RX_dataagent.AttributeKey.dataagent_name.ToString(), XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);
                XPathNodeIterator dataAgentIterator = docNav.Select(dataAgentPath);
                int dataAgentCount = dataAgentIterator.Count;
                // An empty result is only logged; the code continues and allocates zero-length
                // arrays, so callers see empty arrays rather than null.
                if (dataAgentCount <= 0)
                {
                    RSLogger.WriteLog(LogSeverity.warn, "no dataagent is found");
                }
                // All three outer arrays share one length, which keeps index j meaning the same
                // data agent at every level.
                dataagents = new RX_dataagent[dataAgentCount];
                agents = new RX_agent[dataAgentCount][];
                datasets = new RX_dataset[dataAgentCount][][];
                int j = 0;
                while (dataAgentIterator.MoveNext())
                {
                    dataagents[j++] = new RX_dataagent(dataAgentIterator.Current.Clone());
                }

                // Agents are gathered from the whole document with "//", whatever their nesting,
                // and grouped below by their dataagent_id attribute rather than by XML parentage.
                XPathExpression agPath =
                            docNav.Compile("//" + RX_agent.NodeName);
                agPath.AddSort("@" + RX_agent.AttributeKey.agent_name.ToString(), XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);
                XPathNodeIterator agIterator = docNav.Select(agPath);
                // Filling this list in sorted order means each per-agent slice built below keeps
                // agent_name order.
                List<RX_agent> allAgents = new List<RX_agent>();
                while (agIterator.MoveNext())
                {
                    allAgents.Add(new RX_agent(agIterator.Current.Clone()));
                }

                XPathExpression dsPath =
                            docNav.Compile("//" + RX_dataset.NodeName);
                dsPath.AddSort("@" + RX_dataset.AttributeKey.dataset_name.ToString(), XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);
                XPathNodeIterator dsIterator = docNav.Select(dsPath);
                List<RX_dataset> allDatasets = new List<RX_dataset>();
                while (dsIterator.MoveNext())
                {
                    allDatasets.Add(new RX_dataset(dsIterator.Current.Clone()));
                }

                // Grouping is done with nested linear scans, so the work grows with data agents
                // times agents plus agents times datasets. For example, if dataagents[0] has
                // dataagent_id "7" and two of five agents carry dataagent_id "7", agents[0]
                // receives those two, in their sorted order.
                for (j = 0; j < dataagents.Length; j++)
                {
                    string dataagentID = dataagents[j].GetAttribute(RX_dataagent.AttributeKey.dataagent_id.ToString());
                    List<RX_agent> agentsOfDataAgent = new List<RX_agent>();
                    for (int k = 0; k < allAgents.Count; k++)
                    {
                        // string.Equals is an ordinal, case-sensitive comparison, so ids must
                        // match exactly.
                        if (dataagentID.Equals(allAgents[k].GetAttribute(RX_agent.AttributeKey.dataagent_id.ToString())))
                        {
                            agentsOfDataAgent.Add(allAgents[k]);
                        }
                    }
                    agents[j] = agentsOfDataAgent.ToArray();
                    // The inner array is sized to this data agent's agent count; an agent with no
                    // matching dataset gets an empty array, not null.
                    datasets[j] = new RX_dataset[agents[j].Length][];
                    for (int k = 0; k < agents[j].Length; k++)
                    {
                        string agentID = agents[j][k].GetAttribute(RX_agent.AttributeKey.agent_id.ToString());
                        List<RX_dataset> agentDatasets = new List<RX_dataset>();
                        for (int l = 0; l < allDatasets.Count; l++)
                        {
                            // Datasets are matched only on agent_id, so the same dataset object
                            // can appear under every agent whose id equals that value.
                            if (agentID.Equals(allDatasets[l].GetAttribute(RX_dataset.AttributeKey.agent_id.ToString())))
                            {
                                agentDatasets.Add(allDatasets[l]);
                            }
                        }
                        datasets[j][k] = agentDatasets.ToArray();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Same as the three-level overload without datasets. A null reply returns early, leaving
        /// dataagents empty and agents null.
        /// </summary>
        internal static void Load(out RX_dataagent[] dataagents, out RX_agent[][] agents)
        {
            dataagents = new RX_dataagent[0];
            agents = null;
            try
            {
                string dataAgentList = new Comm.RSDataAgent().getDataAgentList(null, null);
                if (dataAgentList == null)
                { return; }
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(dataAgentList);
                XPathNavigator docNav = doc.CreateNavigator();
                XPathExpression dataAgentPath =
                            docNav.Compile("//" + RX_dataagent.NodeName);
                dataAgentPath.AddSort("@" + RX_dataagent.AttributeKey.dataagent_name.ToString(), XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);
                XPathNodeIterator dataAgentIterator = docNav.Select(dataAgentPath);
                int dataAgentCount = dataAgentIterator.Count;
                if (dataAgentCount <= 0)
                {
                    RSLogger.WriteLog(LogSeverity.warn, "no dataagent is found");
                }
                // agents is sized to match dataagents so each index pairs a data agent with its
                // agents.
                dataagents = new RX_dataagent[dataAgentCount];
                agents = new RX_agent[dataAgentCount][];
                int j = 0;
                while (dataAgentIterator.MoveNext())
                {
                    dataagents[j++] = new RX_dataagent(dataAgentIterator.Current.Clone());
                }

                XPathExpression agPath =
                            docNav.Compile("//" + RX_agent.NodeName);
                agPath.AddSort("@" + RX_agent.AttributeKey.agent_name.ToString(), XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);
                XPathNodeIterator agIterator = docNav.Select(agPath);
                List<RX_agent> allAgents = new List<RX_agent>();
                while (agIterator.MoveNext())
                {
                    allAgents.Add(new RX_agent(agIterator.Current.Clone()));
                }
                // Each data agent with no matching agent still gets an empty array at its index.
                for (j = 0; j < dataagents.Length; j++)
                {
                    string dataagentID = dataagents[j].GetAttribute(RX_dataagent.AttributeKey.dataagent_id.ToString());
                    List<RX_agent> agentsOfDataAgent = new List<RX_agent>();
                    for (int k = 0; k < allAgents.Count; k++)
                    {
                        if (dataagentID.Equals(allAgents[k].GetAttribute(RX_agent.AttributeKey.dataagent_id.ToString())))
                        {
                            agentsOfDataAgent.Add(allAgents[k]);
                        }                       
                    }
                    agents[j] = agentsOfDataAgent.ToArray();
                }
            }
            catch { }
        }

        /// <summary>
        /// Single-level variant: only the data agents, sorted by dataagent_name, or an empty array
        /// on a null reply or failure.
        /// </summary>
        internal static void Load(out RX_dataagent[] dataagents)
        {
            dataagents = new RX_dataagent[0];
            try
            {
                string dataAgentList = new Comm.RSDataAgent().getDataAgentList(null, null);
                if (dataAgentList == null)
                { return; }
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(dataAgentList);
                XPathNavigator docNav = doc.CreateNavigator();
                XPathExpression dataAgentPath =
                            docNav.Compile("//" + RX_dataagent.NodeName);
                dataAgentPath.AddSort("@" + RX_dataagent.AttributeKey.dataagent_name.ToString(), XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);
                XPathNodeIterator dataAgentIterator = docNav.Select(dataAgentPath);
                int dataAgentCount = dataAgentIterator.Count;
                if (dataAgentCount <= 0)
                {
                    RSLogger.WriteLog(LogSeverity.warn, "no dataagent is found");
                }
                dataagents = new RX_dataagent[dataAgentCount];
                int j = 0;
                while (dataAgentIterator.MoveNext())
                {
                    // j counts filled slots; it never passes Count because both come from the same
                    // node set.
                    dataagents[j] = new RX_dataagent(dataAgentIterator.Current.Clone());
                    j++;
                }
            }
            catch { }
        }

        /// <summary>
        /// Asks the data agent for entries below parentPath, passing depth and includeHiddenFiles
        /// through to the request. paths starts as an empty array and stays so on a null reply or
        /// failure.
        /// </summary>
        internal static void Loadfspaths(RX_dataagent dataagent, string parentPath, int depth, out RX_fspath[] paths, bool includeHiddenFiles)
        {
            paths = new RX_fspath[0];
            try
            {
                string fspathList = new Comm.RSDataAgent().getDataAgentFileList(dataagent, parentPath, depth, includeHiddenFiles);
                if (fspathList == null)
                { return; }
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(fspathList);
                XPathNavigator docNav = doc.CreateNavigator();
                XPathExpression pathPath =
                            docNav.Compile("//" + RX_fspath.NodeName);
                // Two sort keys: p_tag orders the entries first, and p_name breaks ties within the
                // same tag.
                pathPath.AddSort("@" + RX_fspath.AttributeKey.p_tag.ToString(), XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);
                pathPath.AddSort("@" + RX_fspath.AttributeKey.p_name.ToString(), XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);
                XPathNodeIterator pathIterator = docNav.Select(pathPath);
                int pathCount = pathIterator.Count;
                if (pathCount <= 0)
                {
                    RSLogger.WriteLog(LogSeverity.warn, "no path is found");
                }
                paths = new RX_fspath[pathCount];
                int j = 0;
                while (pathIterator.MoveNext())
                {
                    paths[j] = new RX_fspath(pathIterator.Current.Clone());
                    // A name ending in a space plus backslash has that space removed: "Data \"
                    // (length 6) becomes Substring(0, 4) "Data" plus "\" giving "Data\". Only one
                    // space is removed, so "Data  \" becomes "Data \".
                    if (paths[j].P_name.EndsWith(" \\"))
                    {
						paths[j].P_name = paths[j].P_name.Substring(0, paths[j].P_name.Length - 2) + "\\";
                    }
                    // The same trim is applied to P_path independently, so either field can be
                    // changed without the other.
                    if (paths[j].P_path.EndsWith(" \\"))
                    {
						paths[j].P_path = paths[j].P_path.Substring(0, paths[j].P_path.Length - 2) + "\\";
                    }
                    j++;
                }
            }
            catch { }
        }

    }

    
}
