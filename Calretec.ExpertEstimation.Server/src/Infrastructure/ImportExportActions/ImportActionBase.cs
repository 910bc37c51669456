/*
 * Base class for import steps. It pairs UpgradeActionBase with IImportAction. Subclasses must
 * implement ImportAsync, which gets the archive folder and the legacy server security settings and
 * returns an ImportActionResult.
 */
using System.Threading;
using System.Threading.Tasks;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    public abstract class ImportActionBase : UpgradeActionBase, IImportAction
    {
        public abstract Task<ImportActionResult> ImportAsync(string archiveFolder, LegacyServerSecurityConfiguration legacySettings, CancellationToken cancellationToken);
    }
}
