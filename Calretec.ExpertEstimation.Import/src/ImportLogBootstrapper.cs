using System.IO;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Logging;
using Serilog;

namespace Calretec.ExpertEstimation.Import
{
    /// <summary>
    /// The importer's console carries the new project id, the warnings and the errors (see Output),
    /// so its log goes to a daily file in the user's log folder instead.
    /// </summary>
    public class ImportLogBootstrapper
    {
        public static void Bootstrap()
        {
            Log.Logger = CommonLogConfiguration.Configure()
                .MinimumLevel.ControlledBy(CommonConstants.LogAdjuster)
                .WriteTo.File(
                    Path.Combine(CommonConstants.UserLogsPath, "EEImport-.eelog"),
                    outputTemplate: CommonLogConfiguration.LogOutputTemplate,
                    rollingInterval: RollingInterval.Day,
                    shared: true)
                .Enrich.WithThreadId()
                .Enrich.WithProcessId()
                .CreateLogger();
        }
    }
}
