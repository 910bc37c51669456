/*
 * Base class for export steps. ExportAsync gets the archive folder and reports success as a bool.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    public abstract class ExportActionBase : UpgradeActionBase
    {
        public abstract Task<bool> ExportAsync(string archiveFolder, CancellationToken cancellationToken);
    }
}
