/*
 * Checks conversion between UTC DateTime and Unix milliseconds in both directions, and that
 * RSLogger messages reach log4net at the expected levels.
 */
using System;
using System.IO;
using RSWinUtil;
using Xunit;

namespace DraneVel.Tests
{
    public class UtilTests
    {
        [Fact]
        public void UnixTimeStampConvertsBothWays()
        {
            var when = new DateTime(2020, 5, 17, 10, 30, 0, DateTimeKind.Utc);
            long ms = UnixTimeStampConvert.ToUnixTimeStampMS(when);
            // 2020-05-17 10:30 UTC is 1589711400 seconds after the epoch, times 1000.
            Assert.Equal(1589711400000L, ms);
            // Parse is expected to return local time, not UTC.
            Assert.Equal(when.ToLocalTime(), UnixTimeStampConvert.Parse(ms));
            // Zero parses to DateTime.MaxValue, not to the epoch.
            Assert.Equal(DateTime.MaxValue, UnixTimeStampConvert.Parse(0));
        }

        [Fact]
        public void LoggerWritesThroughLog4net()
        {
            var appender = new log4net.Appender.MemoryAppender();
            // Attaches the memory appender to the root logger so events can be inspected.
            log4net.Config.BasicConfigurator.Configure(appender);
            RSLogger.WriteLog(LogSeverity.Fatal, "fatal one");
            RSLogger.WriteLog(LogSeverity.warn, "warn one");
            var events = appender.GetEvents();
            // Fatal is expected to arrive at log4net's Error level.
            Assert.Contains(events, e => e.RenderedMessage == "fatal one" && e.Level == log4net.Core.Level.Error);
            Assert.Contains(events, e => e.RenderedMessage == "warn one" && e.Level == log4net.Core.Level.Warn);
        }
    }
}
