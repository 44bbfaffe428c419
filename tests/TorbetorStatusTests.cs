/*
 * Checks TorbetorStatus against each XStatusCode member: its flags, how extra info is appended and
 * combined, and its text form, with a bad code and a null argument expected to throw.
 */
using System;
using Torbetor;
using Xunit;

namespace Fta.Errors.Tests
{
    public class TorbetorStatusTests
    {
        [Fact]
        public void EveryCodeIsReadWithItsFlagsAndAMissingOneThrows()
        {
            foreach (XStatusCode code in Enum.GetValues(typeof(XStatusCode)))
            {
                Assert.Equal(code, new TorbetorStatus(code).InternalCode);
            }

            var timeout = new TorbetorStatus(XStatusCode.File_TCPTimeOut);
            Assert.True(timeout.Retryable && timeout.MediaRelated && timeout.MediaUsable);
            var source = new TorbetorStatus(XStatusCode.File_FailedToOpenSourceFile);
            Assert.True(source.MediaRelated);
            Assert.False(source.MediaUsable);
            var job = new TorbetorStatus(XStatusCode.JobIsNotValid);
            Assert.False(job.Retryable || job.MediaRelated);
            Assert.True(job.MediaUsable);

            // The cast value 7 must be rejected with a plain Exception carrying exactly this
            // message.
            var e = Assert.Throws<Exception>(() => new TorbetorStatus((XStatusCode)7));
            Assert.Equal("Invalid status or status value", e.Message);
        }

        [Fact]
        public void AppendJoinsWithOneSpaceAndSkipsNullOrEmpty()
        {
            var status = new TorbetorStatus(XStatusCode.OK);
            // Null and empty pieces are skipped, so the four calls give "x" and "y" joined by one
            // space.
            status.AppendToExtraInfo("x");
            status.AppendToExtraInfo(null);
            status.AppendToExtraInfo("");
            status.AppendToExtraInfo("y");
            Assert.Equal("x y", status.ExtraInfo);
        }

        [Fact]
        public void CombineKeepsTheFirstErrorAndAppendsTheNewInfo()
        {
            var next = new TorbetorStatus(XStatusCode.XT_FailedToConnectToXT, "b");
            // A null current status and an OK one both mean no earlier error, so the result is a
            // new object with next's code and info.
            foreach (var current in new[] { null, new TorbetorStatus(XStatusCode.OK, "ok") })
            {
                var result = TorbetorStatus.Combine(current, next);
                Assert.NotSame(next, result);
                Assert.Equal(XStatusCode.XT_FailedToConnectToXT, result.InternalCode);
                Assert.Equal("b", result.ExtraInfo);
            }

            var error = new TorbetorStatus(XStatusCode.File_FailedToOpenTargetFile, "a");
            // The first error's code wins and decides Retryable, the infos join as "a b", and both
            // inputs stay unchanged.
            var combined = TorbetorStatus.Combine(error, next);
            Assert.Equal(XStatusCode.File_FailedToOpenTargetFile, combined.InternalCode);
            Assert.False(combined.Retryable);
            Assert.Equal("a b", combined.ExtraInfo);
            Assert.Equal("a", error.ExtraInfo);
            Assert.Equal("b", next.ExtraInfo);

            Assert.Throws<ArgumentNullException>(() => TorbetorStatus.Combine(error, null));
        }

        [Fact]
        public void ToStringGivesTheCodeByNameTextsAndExtraInfo()
        {
            // The expected text has Error and the code name before the colon, two empty fields
            // around the dash, and the extra info after the semicolon.
            Assert.Equal("Error File_FailedToOpenTargetFile :  -  ; a",
                new TorbetorStatus(XStatusCode.File_FailedToOpenTargetFile, "a").ToString());
        }
    }
}
