/*
 * Uses an in-memory log4net appender to check what building status exceptions writes to the log,
 * and that the message follows later changes to the status.
 */
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using Torbetor;
using Xunit;

namespace Fta.Errors.Tests
{
    public class TorbetorStatusExceptionTests
    {
        [Fact]
        public void AnErrorCodeLogsItsMessageThenTheStackTrace()
        {
            var appender = new MemoryAppender();
            BasicConfigurator.Configure(appender);

            var e = new TorbetorStatusException(XStatusCode.XT_XTFull, "full");
            new TorbetorStatusException(XStatusCode.OK, "ok");
            new TorbetorStatusException(new TorbetorStatus(XStatusCode.XT_XTFull, "quiet"));

            // Only the first exception should log: an error line with its message, then a debug
            // entry naming the exception type.
            LoggingEvent[] events = appender.GetEvents();
            Assert.Equal(2, events.Length);
            Assert.Equal(Level.Error, events[0].Level);
            Assert.Equal(e.Message, events[0].RenderedMessage);
            Assert.Equal(Level.Debug, events[1].Level);
            Assert.Contains(nameof(TorbetorStatusException), events[1].RenderedMessage);

            // The message is read after this append, so it must reflect the current status, not
            // text fixed at construction.
            e.Status.AppendToExtraInfo("now");
            Assert.EndsWith("full now", e.Message);
        }
    }
}
