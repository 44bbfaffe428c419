using System;
using Fta.Errors;
using log4net.Config;
using Torbetor;

namespace Example
{
    /// <summary>
    /// Looks up the statuses named on the command line, combines them and raises the result.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Runs the example.
        /// </summary>
        /// <param name="args">XStatusCode members, by name or number.</param>
        /// <returns>0, or 1 when a code is not found.</returns>
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: dotnet run --project example -- <XStatusCode name or number>...");
                return 0;
            }

            BasicConfigurator.Configure();
            try
            {
                TorbetorStatus combined = null;
                foreach (string argument in args)
                {
                    var status = new TorbetorStatus(Enum.Parse<XStatusCode>(argument), argument);
                    Console.WriteLine(status + " (retryable: " + status.Retryable + ", media usable: "
                        + status.MediaUsable + ", media related: " + status.MediaRelated + ")");
                    combined = TorbetorStatus.Combine(combined, status);
                }

                throw new TorbetorStatusException(combined.InternalCode, combined.ExtraInfo);
            }
            catch (TorbetorStatusException e)
            {
                Console.WriteLine(e.Message);
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return 1;
            }
        }
    }
}
