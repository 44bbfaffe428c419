using System;
using ProjectBase.Logging;

namespace Fta.Errors
{
    public class TorbetorStatusException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the TorbetorStatusException class.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="extrainfo">The extrainfo.</param>
        public TorbetorStatusException(Torbetor.XStatusCode code, string extrainfo = null)
        {
            _status = new TorbetorStatus(code);
            _status.AppendToExtraInfo(extrainfo);
            // Building an exception for OK logs nothing; any other code is logged as an error at
            // construction, before it is thrown or caught.
            if (code != Torbetor.XStatusCode.OK)
            {
                Log.LogError(Status.ToString());
                if (Log.IsDebugEnabled)
                {
                    // The stack trace of the constructing thread is logged, since the exception
                    // has no trace of its own until thrown.
                    Log.LogDebug(Environment.StackTrace);
                }
            }
        }

        /// <summary>
        /// This overload never logs, even for an error code; only the code-based constructor writes
        /// to the log.
        /// </summary>
        public TorbetorStatusException(TorbetorStatus torbetorStatus)
        {
            _status = torbetorStatus;
        }

        private readonly TorbetorStatus _status;
       
        /// <summary>
        /// Gets the exception message.
        /// </summary>
        /// <value>The message that describes the error or the reason for the exception.</value>
        public override string Message
        {
            // The message is rebuilt from the status on every read, so it reflects any later
            // AppendToExtraInfo calls.
            get { return _status.ToString(); }
        }

        /// <summary>
        /// Gets the torbetor status.
        /// </summary>
        /// <value>The torbetor status.</value>
        public TorbetorStatus Status
        {
            get
            {
                return _status;
            }
        }

        private static readonly ProjectBase.Tools.Logging.Wrapper.ILogger Log = LoggerHelper.LoggerFactory.GetLogger(typeof(TorbetorStatusException));
    }
}
