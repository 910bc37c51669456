/*
 * Shared runner for pre-export and pre-import checks. Subclasses pass their strategies to
 * RunChecksInternal, which runs them in ascending Order and throws an ExpertEstimationException on
 * the first failure.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Exceptions;
using Serilog;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.PreExportImportCheckModels
{
    public abstract class PreExportImportChecksBase
    {
        /// <summary>
        /// Used only to label the failure entry in the log.
        /// </summary>
        private readonly string _operation;

        protected PreExportImportChecksBase(string operation)
        {
            this._operation = operation;
        }

        public abstract void RunChecks();

        protected void RunChecksInternal(IReadOnlyCollection<IPreExportImportCheckStrategy> strategies)
        {
            var orderedStrategies = strategies
                .OrderBy(s => s.Order)
                .ToArray();

            foreach (var strategy in orderedStrategies)
            {
                var checkResult = strategy.Run();

                if (checkResult.Passed == true)
                {
                    Log.Information("Check {strategyName} : Passed", strategy.Name);
                    continue;
                }
                
                // The exception carries the strategy name and its ErrorMessage, and no strategy
                // after this one runs. An empty collection passes without doing anything.
                var ex = new ExpertEstimationException($"{strategy.Name} check failed.\r\n{checkResult.ErrorMessage}");
                Log.Error(ex, "Pre-{operation} check {checkName} : Failed", this._operation, strategy.Name);

                throw ex;
            }
        }
    }
}
