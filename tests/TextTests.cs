/*
 * Tests of RSResource text lookup: texts found by their own wording or by a key, error messages by
 * code, event messages filled from a parameter string, and the culture setting's fallback.
 */
using CynoFen;
using Xunit;

namespace DraneVel.Tests
{
    public class TextTests
    {
        [Fact]
        public void SpacedCallerLiteralFindsItsText()
        {
            // A text looked up by its own wording comes back unchanged.
            Assert.Equal("Select a Backup Location", RSResource.GetText("Select a Backup Location"));
            Assert.Equal("Never expire", RSResource.GetText("Never expire"));
            Assert.Equal("Restore as a VHD at", RSResource.GetText("Restore as a VHD at"));
            // A key such as idatastreambuyurl maps to a different value.
            Assert.Equal("http://localhost", RSResource.GetText("idatastreambuyurl"));
        }

        [Fact]
        public void ErrorMessageOfAnUnknownCodeIsTheNumber()
        {
            Assert.Equal("License expired", RSResource.GetErrorMessage(403));
            // An unknown error code comes back as the number itself.
            Assert.Equal("987654", RSResource.GetErrorMessage(987654));
        }

        [Fact]
        public void EventMessageFillsItsParameters()
        {
            // A "name=value" parameter is turned into text: ErrorCode=403 becomes the error's
            // message, and TaskState=4 becomes Suspended.
            Assert.Equal("Task Failed: License expired", RSResource.GetEventMessage(108, "ErrorCode=403"));
            Assert.Equal("Task Interrupted: Suspended", RSResource.GetEventMessage(109, "TaskState=4"));
            // With null parameters the event's text is returned on its own.
            Assert.Equal("Task Started", RSResource.GetEventMessage(101, null));
        }

        [Fact]
        public void OtherCulturesFallBackToTheNeutralText()
        {
            // Culture is static, so the value is saved and restored in finally to keep other tests
            // unaffected.
            string before = RSResource.Culture;
            try
            {
                RSResource.Culture = "zh-TW";
                // Setting zh-TW makes Culture read back as zh-CN.
                Assert.Equal("zh-CN", RSResource.Culture);
                Assert.Equal("Select a Backup Location", RSResource.GetText("Select a Backup Location"));
                // Task state 2 reads as Waiting under this culture.
                Assert.Equal("Waiting", RSResource.GetTaskStateText(2));
            }
            finally
            {
                RSResource.Culture = before;
            }
        }
    }
}
