/*
 * Tests of the client task wrapper and the property file reader. RSWinClientTask wraps an RX_task
 * and writes some of its values back into that same object, as the attribute checks on rx show:
 * defaults filled in by the constructor, accumulated counters, a bandwidth figure that averages
 * with the previous one, and a progress throttle. PropertyFileHelper turns key=value lines into
 * Properties.
 */
using System;
using System.IO;
using System.Reflection;
using BelriVan;
using RSWinTask;
using RSWinUtil;
using RSWinXml;
using Xunit;

namespace DraneVel.Tests
{
    public class TaskTests
    {
        [Fact]
        public void ConstructorFillsUnknownCountersButKeepsGivenOnes()
        {
            // task_error_code is present but empty and reads as 0, while the given new size of 77
            // is kept.
            var rx = RX_task.fromXml2List("<task task_id=\"T1\" task_new_size=\"77\" task_error_code=\"\"/>")[0];
            var task = new RSWinClientTask(rx);
            Assert.Equal(77, task.getNewSize());
            Assert.Equal(0, task.getErrorCode());
            // The constructor writes "0" unprocessed objects and "-1" expected throughput into the
            // wrapped RX_task.
            Assert.Equal("0", rx.GetAttribute(RX_task.AttributeKey.task_unprocessed_objects.ToString()));
            Assert.Equal("-1", rx.GetAttribute(RX_task.AttributeKey.task_expected_thruput.ToString()));
            // The total size attribute stays absent, yet its getter returns 0.
            Assert.Null(rx.GetAttribute(RX_task.AttributeKey.task_total_size.ToString()));
            Assert.Equal(0, task.getTotalSize());
        }

        [Fact]
        public void CountersAccumulateAndStateRoundTrips()
        {
            var task = new RSWinClientTask(new RX_task());
            // Add calls accumulate, 2 + 3 = 5, and setTotalSize 50 followed by addTotalSize 25
            // gives 75.
            task.addProcessedObjects(2);
            task.addProcessedObjects(3);
            task.addTransmitSize(100);
            task.setTotalSize(50);
            task.addTotalSize(25);
            task.addFileErrorCount(1);
            Assert.Equal(5, task.getProcessedObjects());
            Assert.Equal(100, task.getTransmitSize());
            Assert.Equal(75, task.getTotalSize());
            Assert.Equal(1, task.getFileErrorCount());

            task.setState(RSC_taskstate.Suspended);
            task.setPhase(RSC_taskphase.Backup);
            Assert.Equal(RSC_taskstate.Suspended, task.getState());
            Assert.Equal(RSC_taskphase.Backup, task.getPhase());
        }

        [Fact]
        public void BandwidthAveragesWithThePreviousThruput()
        {
            var rx = new RX_task();
            var task = new RSWinClientTask(rx);
            // The first value is stored as given; the next one, 3000, is averaged with the stored
            // 1000 to give 2000.
            task.updateStreamBandwidth(1000, 0);
            Assert.Equal("1000", rx.GetAttribute(RX_task.AttributeKey.task_expected_thruput.ToString()));
            task.updateStreamBandwidth(3000, 1);
            Assert.Equal("2000", rx.GetAttribute(RX_task.AttributeKey.task_expected_thruput.ToString()));
            // Resetting writes the "-1" default back.
            task.resetStreamBandwidth();
            Assert.Equal("-1", rx.GetAttribute(RX_task.AttributeKey.task_expected_thruput.ToString()));
        }

        [Fact]
        public void ProgressIsReportedAtMostEveryFifteenSeconds()
        {
            var task = new RSWinClientTask(new RX_task());
            // The private field lastUpdateTime is reached through reflection, so renaming it
            // breaks this test.
            FieldInfo last = typeof(RSWinClientTask).GetField("lastUpdateTime", BindingFlags.NonPublic | BindingFlags.Instance);
            // The first call reports and sets the time, so an immediate second call does not.
            Assert.True(task.needReportProgress());
            Assert.False(task.needReportProgress());
            // Moving the last update back 14000 ms is not enough, while 15000 ms is, so the limit
            // is reached at exactly 15 seconds.
            last.SetValue(task, task.getTimeStamp() - 14000);
            Assert.False(task.needReportProgress());
            last.SetValue(task, task.getTimeStamp() - 15000);
            Assert.True(task.needReportProgress());
        }

        [Fact]
        public void PropertyFileReadsPastEmptyLines()
        {
            string file = Path.GetTempFileName();
            try
            {
                // port appears twice, a value contains a second '=', and an empty line comes
                // before the last entry.
                File.WriteAllText(file, "port=9091\nurl=http://h/?a=b\nnoequals\nport=9092\n\nafter=1\n");
                Properties props = PropertyFileHelper.Load(file);
                // The later port line wins, and the text after the first '=' is kept whole.
                Assert.Equal("9092", props.GetProperty("port"));
                Assert.Equal("http://h/?a=b", props.GetProperty("url"));
                Assert.Equal("1", props.GetProperty("after"));
                // A missing key gives an empty string rather than null.
                Assert.Equal("", props.GetProperty("missing"));
            }
            finally
            {
                // The temporary file is deleted even when an assertion fails.
                File.Delete(file);
            }
        }
    }
}
