using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using BelriVan;
using DataAgent;
using RSWinConnection;
using RSWinXml;
using TaldeDor;
using Xunit;

namespace DraneVel.Tests
{
    public class DataAgentTests
    {
        private readonly DataAgentStandIn agent = new DataAgentStandIn(XElement.Load(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "seed.xml")));

        /// <summary>Sends one message as a console does and returns the reply.</summary>
        private string Send(ushort id, string body)
        {
            RSConnection connection = new RSConnectionClient().connect("127.0.0.1", agent.Port);
            try
            {
                connection.sendMessage(new RSCommandMessage(id, body));
                return connection.readCommandMessage().getMessage();
            }
            finally
            {
                connection.close();
            }
        }

        private static int Code(string reply)
        {
            return int.Parse(new RX_ack(reply).GetAttribute(RX_ack.AttributeKey.code.ToString()));
        }

        [Fact]
        public void ConfigListsTheSeedAndCreatedDatasetsAndForgetsDeletedOnes()
        {
            agent.Start(0);
            try
            {
                string config = Send(RSMessageID.cmd_systray_dataagent_config_get, "<dataagent id=\"DA-0001\"/>");
                Assert.Equal(agent.Port.ToString(), new RX_dataagent(config).GetAttribute("port"));
                Assert.Equal(2, RX_agent.fromXml2List(config).Count);
                Assert.Equal(new[] { "DS-DOCS", "DS-SALES" }, RX_dataset.fromXml2List(config).Select(d => d.P_id));
                Assert.Equal(RSC_errorcode.license_fail_to_load.ToString(), new RX_license(config).GetAttribute(RX_license.AttributeKey.LICENSE_ERROR_CODE.ToString()));

                Assert.Equal(0, Code(Send(RSMessageID.cmd_console_dataset_fs_create, "<console><dataset id=\"DS-NEW\" name=\"Music\" agent_id=\"AG-FILE\"><fscontent fscontent_id=\"F9\" path=\"C:\\Music\" dataset_id=\"DS-NEW\"/></dataset></console>")));
                Assert.Equal(RSC_errorcode.console_dataset_name_already_exists, Code(Send(RSMessageID.cmd_console_dataset_fs_create, "<console><dataset id=\"DS-X\" name=\"Music\" agent_id=\"AG-FILE\"/></console>")));
                Assert.Equal(0, Code(Send(RSMessageID.cmd_systray_dataset_delete, "<console><dataset id=\"DS-SALES\"/></console>")));
                config = Send(RSMessageID.cmd_systray_dataagent_config_get, "<dataagent/>");
                Assert.Equal(new[] { "DS-DOCS", "DS-NEW" }, RX_dataset.fromXml2List(config).Select(d => d.P_id));
                Assert.Equal("C:\\Music", RX_fscontent.fromXml2List(config).Single(c => c.P_dataset_id == "DS-NEW").GetAttribute("path"));
            }
            finally
            {
                agent.Stop();
            }
        }

        [Fact]
        public void TaskStatesMoveOnlyFromTheStatesThatAllowIt()
        {
            agent.Start(0);
            try
            {
                string suspend = "<console><task id=\"T-2\" taskstate_id=\"1\"/></console>";
                Assert.Equal(0, Code(Send(RSMessageID.xcmd_console_task_suspend, suspend)));
                Assert.Equal("4", RX_task.fromXml2List(Send(RSMessageID.cmd_systray_task_list_get, "<dataagent lasthours=\"24\"/>")).Single(t => t.GetAttribute("Id") == "T-2").GetAttribute("TaskState"));
                Assert.Equal(RSC_errorcode.task_not_in_running_state, Code(Send(RSMessageID.xcmd_console_task_suspend, suspend)));
                Assert.Equal(0, Code(Send(RSMessageID.xcmd_console_task_resume, suspend)));
                Assert.Equal(RSC_errorcode.task_not_in_suspended_state, Code(Send(RSMessageID.xcmd_console_task_resume, suspend)));
                Assert.Equal(0, Code(Send(RSMessageID.xcmd_console_task_kill, suspend)));
                Assert.Equal(RSC_errorcode.task_not_in_running_state, Code(Send(RSMessageID.xcmd_console_task_kill, "<console><task id=\"T-1\"/></console>")));
                Assert.Equal(RSC_errorcode.task_not_found, Code(Send(RSMessageID.xcmd_console_task_kill, "<console><task id=\"T-404\"/></console>")));
            }
            finally
            {
                agent.Stop();
            }
        }

        [Fact]
        public void BackupStartsAndLicenceAppliesAreRefused()
        {
            agent.Start(0);
            try
            {
                Assert.Equal(RSC_errorcode.license_fail_to_load, int.Parse(new RX_ack(Send(RSMessageID.cmd_systray_dataset_sched_create,
                    "<console><sched dataset_id=\"DS-DOCS\"/></console>")).GetAttribute(RX_ack.AttributeKey.errcode.ToString())));
                Assert.Equal(RSC_errorcode.license_invalid_key, Code(Send(RSMessageID.cmd_console_license_update, "<console><console_license_update license=\"KEY\"/></console>")));
                Assert.Equal(RSC_errorcode.message_not_supported, Code(Send(9999, "<console/>")));
            }
            finally
            {
                agent.Stop();
            }
        }

        [Fact]
        public void SiteCredentialsAreStoredShownAndRemoved()
        {
            agent.Start(0);
            try
            {
                Assert.Equal(RSC_errorcode.dataagent_windowsazureproperty_not_found, Code(Send(317, "<dataagent/>")));
                Assert.Equal(0, Code(Send(316, "<dataagent><property name=\"accountname\" value=\"acct\"/></dataagent>")));
                Assert.Equal("acct", RX_property.fromXml2List(Send(317, "<dataagent/>")).Single().P_value);
                Assert.Equal(0, Code(Send(348, "<dataagent/>")));
                Assert.Equal(RSC_errorcode.dataagent_windowsazureproperty_not_found, Code(Send(348, "<dataagent/>")));
            }
            finally
            {
                agent.Stop();
            }
        }
    }
}
