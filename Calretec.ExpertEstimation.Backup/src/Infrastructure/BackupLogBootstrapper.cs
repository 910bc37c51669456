/*
 * Replaces Serilog's static Log.Logger with the common configuration plus a console sink that
 * shows timestamp, process, thread and level. The minimum level follows
 * CommonConstants.LogAdjuster.
 */
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Logging;
using Serilog;

namespace Calretec.ExpertEstimation.Backup.Infrastructure
{
    public class BackupLogBootstrapper
    {
        public static void Bootstrap()
        {
            Log.Logger = CommonLogConfiguration.Configure()
                .MinimumLevel.ControlledBy(CommonConstants.LogAdjuster)
                .WriteTo.Console(
                    outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} <{ProcessId}>({ThreadId}) [{Level:u3}] {Message:lj} {NewLine}{Exception}")
                .Enrich.WithThreadId()
                .Enrich.WithProcessId()
                .CreateLogger();
        }
    }
}
