/*
 * Fetches the agent list for one data agent as an XML string, parses it, and selects every
 * RX_agent element anywhere in the document, sorted ascending by its name attribute. GetAgent
 * walks that sorted list looking for a single agent id, while Load turns the whole list into an
 * array. Both methods repeat the same request and parse steps on their own, so they share no state
 * and need no call order.
 */
using System;
using RSWinXml;
using RSWinUtil;
using System.Xml;
using System.Xml.XPath;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using BelriVan;
using DorvoRix.Comm;

namespace DorvoRix
{
    class AgentLoader
    {
        #region function
        internal static RX_agent GetAgent(string dataagent_id, string agent_id)
        {
            try
            {
                // A null reply leaves nothing to parse, so the caller gets null rather than an
                // exception.
                string rs = new DorvoRix.Comm.RSDataAgent().getDataAgentList(dataagent_id, String.Empty);
                if (rs == null)
                {
                    return null;
                }

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(rs);
                XPathNavigator rootNavi = doc.CreateNavigator();
                XPathExpression iterExpr = rootNavi.Compile("//" + RX_agent.NodeName);
                // The sort compares names as text, so a name "a10" comes before "a2".
                iterExpr.AddSort("@" + RX_agent.AttributeKey.name.ToString(), XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);
                XPathNodeIterator iter = rootNavi.Select(iterExpr);

                int count = iter.Count;
                if (count <= 0)
                {
                    // An empty selection is logged and reported as null, the same result as when
                    // no agent id matches.
                    RSLogger.WriteLog(LogSeverity.warn, "no agent is found");
                    return null;
                }

    
                while (iter.MoveNext())
                {
                    RX_agent new_agent = new RX_agent(iter.Current.Clone());

                    // Equals is ordinal and case-sensitive, so "A1" does not match "a1". The first
                    // match in name order is returned, and later nodes are never wrapped.
                    string search_agent_id = new_agent.GetAttribute(RX_agent.AttributeKey.agent_id.ToString());
                    if (search_agent_id.Equals(agent_id))
                    {
                        return new_agent;
                    }
                }
                // Reached when agent nodes exist but none carries the requested agent id.
                return null;
            }
            catch
            {
                throw;
            }
        }

        internal static void Load(string dataagent_id, out RX_agent [] agents)
        {
            // Assigned first so the out parameter holds an empty array on every early return.
            agents = new RX_agent[0];
            try {
                string rs = new DorvoRix.Comm.RSDataAgent().getDataAgentList(dataagent_id, String.Empty);
                if (rs == null){
                    return;
                }

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(rs);
                XPathNavigator rootNavi = doc.CreateNavigator();
                XPathExpression iterExpr = rootNavi.Compile("//" + RX_agent.NodeName);
                iterExpr.AddSort("@" + RX_agent.AttributeKey.name.ToString(), XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);
                XPathNodeIterator iter = rootNavi.Select(iterExpr);

                int count = iter.Count;
                // An empty result only logs a warning; execution continues and leaves a
                // zero-length array.
                if (count <= 0){
                    RSLogger.WriteLog(LogSeverity.warn, "no agent is found");
                }

                agents = new RX_agent[count];
                int index = 0;
                while (iter.MoveNext()){
                    // Each node is cloned so every RX_agent keeps its own navigator at its node
                    // after the iterator moves on.
                    agents[index++] = new RX_agent(iter.Current.Clone());
                    
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion
    }
}
