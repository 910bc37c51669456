using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate
{
    /// <summary>
    /// Turns the decisions of a cost estimate paste into the data to paste: every cost estimate paste
    /// data processor fills the same results object, in ascending ProcessOrder.
    /// </summary>
    public class CostEstimateResultAggregator : ICostEstimateResultAggregator
    {
        private readonly IEnumerable<IProcessCostEstimatePasteData> _pasteDataProcessors;

        public CostEstimateResultAggregator(IEnumerable<IProcessCostEstimatePasteData> pasteDataProcessors)
        {
            _pasteDataProcessors = pasteDataProcessors;
        }

        public CostEstimateConflictResults Process(
            CostEstimateClipboardModel model,
            CostEstimateConflictResolutionDecisions decisions,
            Guid? matrixId = null)
        {
            var results = new CostEstimateConflictResults();

            _pasteDataProcessors.OrderBy(i => i.ProcessOrder)
                .ForEach(i => i.Process(results, model, decisions, matrixId));

            results.IncludeCodeSetAllocations = decisions.DefaultCodeAllocationDecision ==
                                                CodeAllocationDecision.IncludeAllocations;

            return results;
        }
    }
}
