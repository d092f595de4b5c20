/*
 * Tests of the message layer: a command message keeps its XML body as UTF-16 big-endian bytes and
 * reads back the same text, also after being rebuilt as a generic RSMessage. Message ids are split
 * into a command range and a data range.
 */
using System;
using System.Text;
using TaldeDor;
using Xunit;

namespace DraneVel.Tests
{
    public class MessageTests
    {
        [Fact]
        public void CommandMessageRoundTripsInUtf16BigEndian()
        {
            var msg = new RSCommandMessage(RSMessageID.cmd_console_dataset_list_get, "<console a=\"\u00e9\"/>");
            Assert.Equal(Encoding.BigEndianUnicode.GetBytes("<console a=\"\u00e9\"/>"), msg.getBody());
            // The length is in bytes, two per UTF-16 unit; the 16-character body, whose é is one
            // unit, gives 32.
            Assert.Equal(2 * "<console a=\"\u00e9\"/>".Length, msg.getLength());
            Assert.Equal("<console a=\"\u00e9\"/>", msg.getMessage());
            // Only the length and body are taken from msg when the RSMessage is built, so the text
            // must survive the conversion back to a command message.
            Assert.Equal("<console a=\"\u00e9\"/>", new RSMessage(0, 1, 5415, msg.getLength(), msg.getBody()).toRSCommandMessage().getMessage());
        }

        [Fact]
        public void MessageIdRangesSplitCommandsFromData()
        {
            // Command ids run from 1 to 19999 and data ids from 20000 to 20999; 0 and 21000 fall
            // in neither range.
            Assert.False(RSMessageID.isCmdMessage(0));
            Assert.True(RSMessageID.isCmdMessage(1));
            Assert.True(RSMessageID.isCmdMessage(19999));
            Assert.False(RSMessageID.isCmdMessage(20000));
            Assert.True(RSMessageID.isDataMessage(20000));
            Assert.True(RSMessageID.isDataMessage(20999));
            Assert.False(RSMessageID.isDataMessage(21000));
        }
    }
}
