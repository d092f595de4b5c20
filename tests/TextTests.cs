using CynoFen;
using Xunit;

namespace DraneVel.Tests
{
    public class TextTests
    {
        [Fact]
        public void SpacedCallerLiteralFindsItsText()
        {
            Assert.Equal("Select a Backup Location", BradaFen.GetText("Select a Backup Location"));
            Assert.Equal("Never expire", BradaFen.GetText("Never expire"));
            Assert.Equal("Restore as a VHD at", BradaFen.GetText("Restore as a VHD at"));
            Assert.Equal("http://localhost", BradaFen.GetText("idatastreambuyurl"));
        }

        [Fact]
        public void ErrorMessageOfAnUnknownCodeIsTheNumber()
        {
            Assert.Equal("License expired", BradaFen.GetErrorMessage(403));
            Assert.Equal("987654", BradaFen.GetErrorMessage(987654));
        }

        [Fact]
        public void EventMessageFillsItsParameters()
        {
            Assert.Equal("Task Failed: License expired", BradaFen.GetEventMessage(108, "ErrorCode=403"));
            Assert.Equal("Task Interrupted: Suspended", BradaFen.GetEventMessage(109, "TaskState=4"));
            Assert.Equal("Task Started", BradaFen.GetEventMessage(101, null));
        }

        [Fact]
        public void OtherCulturesFallBackToTheNeutralText()
        {
            string before = BradaFen.Culture;
            try
            {
                BradaFen.Culture = "zh-TW";
                Assert.Equal("zh-CN", BradaFen.Culture);
                Assert.Equal("Select a Backup Location", BradaFen.GetText("Select a Backup Location"));
                Assert.Equal("Waiting", BradaFen.GetTaskStateText(2));
            }
            finally
            {
                BradaFen.Culture = before;
            }
        }
    }
}
