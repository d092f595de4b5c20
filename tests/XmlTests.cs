/*
 * Exercises the RX_ message classes: setting attributes, writing escaped XML, parsing elements out
 * of larger replies, building lists and dictionaries, alias keys for one datum, and number and
 * date defaults.
 */
using System;
using System.Collections.Generic;
using RSWinXml;
using Xunit;

namespace DraneVel.Tests
{
    public class XmlTests
    {
        [Fact]
        public void MessageRoundTripsThroughToXmlAndParse()
        {
            var path = new RX_fspath();
            // FormatXml escapes the text; the expected output shows &amp;, &quot;, &lt; and &gt;.
            path.SetAttribute(RX_fspath.AttributeKey.path.ToString(), RX_base.FormatXml("C:\\a & \"b\" <c>"));
            path.SetAttribute(RX_fspath.AttributeKey.isdir.ToString(), "1");
            path.SetAttribute("ignored", null);
            // Attributes come out in the order set, the null one is omitted, and the element has
            // an explicit end tag.
            Assert.Equal("<fspath path=\"C:\\a &amp; &quot;b&quot; &lt;c&gt;\" isdir=\"1\"></fspath>", path.ToXml());

            var back = RX_fspath.fromXml2List(path.ToXml())[0];
            // Parsing turns the escapes back into the original characters.
            Assert.Equal("C:\\a & \"b\" <c>", back.P_path);
            // "ISDIR" finding isdir shows attribute lookup ignores case.
            Assert.Equal("1", back.GetAttribute("ISDIR"));
            Assert.Null(back.GetAttribute(RX_fspath.AttributeKey.alias.ToString()));
            Assert.Equal(path.ToXml(), back.ToXml());
        }

        [Fact]
        public void ElementIsFoundInsideAnEnvelopeAndBadInputGivesAnEmptyBag()
        {
            string reply = "<?xml version=\"1.0\"?><ack code=\"0\"><dataagent dataagent_id=\"7\" port=\"9091\"><agent agent_id=\"1\"/></dataagent></ack>";
            // The element is found nested inside ack, after the XML declaration.
            var dataagent = new RX_dataagent(reply);
            Assert.Equal("7", dataagent.GetAttribute(RX_dataagent.AttributeKey.dataagent_id.ToString()));
            Assert.Equal("0", new RX_ack(reply).GetAttribute(RX_ack.AttributeKey.code.ToString()));
            // Malformed or null input yields an object with no attributes instead of throwing.
            Assert.Null(new RX_ack("<ack code=").GetAttribute("code"));
            Assert.Null(new RX_ack((string)null).GetAttribute("code"));
        }

        [Fact]
        public void ListsHoldEveryItemAndAreEmptyWhenNoneIsThere()
        {
            string reply = "<ack><dataset id=\"1\" dataset_name=\"a\"/><x><dataset id=\"2\" dataset_name=\"b\"/></x></ack>";
            List<RX_dataset> sets = RX_dataset.fromXml2List(reply);
            // Datasets are found at any depth, in document order.
            Assert.Equal(new[] { "1", "2" }, sets.ConvertAll(s => s.P_id));
            Assert.Empty(RX_dataset.fromXml2List("<ack/>"));
            Assert.Empty(RX_dataset.fromXml2List(null));

            var types = RX_agenttype.fromXml2List("<r><all><agenttype id=\"3\" name=\"x\"/></all><installed><agenttype id=\"3\" name=\"x\"/></installed></r>");
            // The result is keyed by id, so id 3 appearing under both all and installed gives one
            // entry.
            Assert.Single(types);
            Assert.Equal("x", types["3"].P_name);
        }

        [Fact]
        public void OneDatumAnswersToEachOfItsSpellings()
        {
            // The errcode attribute is read through the P_errorcode key, and description through
            // errormessage.
            Assert.Equal("402", new RX_ack("<ack errcode=\"402\" description=\"no licence\"/>").GetAttribute(RX_ack.AttributeKey.P_errorcode.ToString()));
            Assert.Equal("no licence", new RX_ack("<ack errcode=\"402\" description=\"no licence\"/>").GetAttribute(RX_ack.AttributeKey.errormessage.ToString()));
            var task = new RX_task();
            task.P_taskstate_id = 4;
            // The int property is stored as the string "4" and read under Taskstate_Id.
            Assert.Equal("4", task.GetAttribute(RX_task.AttributeKey.Taskstate_Id.ToString()));
            var param = new RX_sched_param();
            param.SetAttribute(RX_sched_param.AttributeKey.param_key.ToString(), "restore_to");
            // param_key and P_name name the same datum.
            Assert.Equal("restore_to", param.GetAttribute(RX_sched_param.AttributeKey.P_name.ToString()));
        }

        [Fact]
        public void TimesAreUnixMillisecondsAndNumbersDefaultToZero()
        {
            var user = new RX_users();
            user.P_expire = new DateTime(2021, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // 2021-01-01 UTC is 1609459200 seconds after the epoch, times 1000.
            Assert.Equal("1609459200000", user.GetAttribute(RX_users.AttributeKey.expire.ToString()));
            user.P_expire = DateTime.MinValue;
            Assert.Equal("0", user.GetAttribute(RX_users.AttributeKey.expire.ToString()));
            // "0" reads back as DateTime.MinValue, unlike UnixTimeStampConvert.Parse(0), which
            // gives MaxValue.
            Assert.Equal(DateTime.MinValue, RX_console_report_dataset.fromXml2List("<console_report_dataset col_last_completed_time=\"0\"/>")[0].P_col_last_completed_time);
            // An unparseable number reads as 0.
            Assert.Equal(0, RX_dataset.fromXml2List("<dataset sizeinbytes=\"x\"/>")[0].P_sizeinbytes);
            // 1536 bytes / 1024 = 1.5, shown as "1.5 KB".
            Assert.Equal("1.5 KB", RX_fspath.fromXml2List("<fspath size=\"1536\"/>")[0].P_sizeString);
        }
    }
}
