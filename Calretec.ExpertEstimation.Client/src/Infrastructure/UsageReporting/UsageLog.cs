// Stands in for the vendor's usage reporting (anonymous usage analytics sent to the vendor, which
// can't be reached here): each use of a function is written to the client's own log only.
using Calretec.InterApp.UsageReporting;
using Serilog;

namespace Calretec.ExpertEstimation.Client.Infrastructure.UsageReporting
{
    public class UsageLog : IUsageLog
    {
        public void LogUsage(string appFunction, string action)
        {
            Log.Debug("Usage: {AppFunction} {Action}", appFunction, action);
        }
    }
}
