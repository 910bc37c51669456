/*
 * Pre-export checks that mark an export as started as soon as they are built. The constructor
 * writes the in-progress marker, RunChecks runs the hard-drive space strategy through the base
 * class, and OnExportComplete removes the marker once the export succeeds.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.PreExportImportCheckModels;
using Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.Strategies.Export;

using static Calretec.ExpertEstimation.Extensions.ReadonlyCollectionExtension;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.PreExport
{
    public class PreExportChecks : PreExportImportChecksBase
    {
        protected IReadOnlyCollection<IPreExportCheckStrategy> PreExportStrategies { get; }

        public PreExportChecks()
            : base("Export")
        {
            //Add as many checks as needed via ctor list initialization
            PreExportStrategies = new[]
            {
                new PreExportHardDriveSpaceCheckStrategy()
            };

            WriteInProgressFile();
        }

        public override void RunChecks()
        {
            // An empty strategy list is an error here, whereas the base class would let it pass.
            if (PreExportStrategies.IsNullOrEmpty())
            {
                throw new ExpertEstimationException("Failed to run Pre-Export checks.");
            }

            RunChecksInternal(PreExportStrategies);
        }

        private void WriteInProgressFile()
        {
            UpgradeVerificationCheck.WriteExportInProgressFile();
        }

        public void OnExportComplete()
        {
            UpgradeVerificationCheck.RemoveExportInProgressFile();
        }
    }
}
