/*
 * Assembles the fixed set of import preconditions and passes it to the base class's shared check
 * runner, which is constructed with the label "Import". The set holds a previous-export
 * verification strategy with Order 0 and a disk space strategy with Order 1.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.PreExportImportCheckModels;
using Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.Strategies.Import;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.PreImport
{
    public class PreImportChecks : PreExportImportChecksBase
    {
        protected IReadOnlyCollection<IPreImportCheckStrategy> PreImportStrategies { get; }

        public PreImportChecks() : base("Import")
        {
            PreImportStrategies = new IPreImportCheckStrategy[] 
            {
                new PreImportPreviousExportVerificationCheckStrategy(),
                new PreImportHardDriveSpaceCheckStrategy()

            };
        }


        public override void RunChecks()
        {
            // A null or empty strategy set raises ExpertEstimationException instead of reporting
            // that nothing failed.
            if (PreImportStrategies.IsNullOrEmpty())
            {
                throw new ExpertEstimationException("Failed to run Pre-Import checks.");
            }
            RunChecksInternal(PreImportStrategies);
        }
    }
}
