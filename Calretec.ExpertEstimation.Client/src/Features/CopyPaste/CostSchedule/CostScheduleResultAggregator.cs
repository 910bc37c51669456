using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostSchedule
{
    /// <summary>
    /// Turns the decisions of a cost schedule paste into the data to paste: every paste data processor
    /// fills the same results object, in ascending ProcessOrder.
    /// </summary>
    public class CostScheduleResultAggregator : ICostScheduleResultAggregator
    {
        private readonly IEnumerable<IProcessCostSchedulePasteData> _pasteDataProcessors;

        public CostScheduleResultAggregator(IEnumerable<IProcessCostSchedulePasteData> pasteDataProcessors)
        {
            _pasteDataProcessors = pasteDataProcessors;
        }

        public CostScheduleConflictResults Process(
            ICostScheduleClipboardModel<CostScheduleItemClipboardModel> dto,
            CostScheduleConflictResolutionDecisions decisions)
        {
            var results = new CostScheduleConflictResults();

            _pasteDataProcessors.OrderBy(i => i.ProcessOrder)
                .ForEach(i => i.Process(results, dto, decisions));

            results.IncludeCodeSetAllocations = decisions.DefaultCodeAllocationDecision ==
                                                CodeAllocationDecision.IncludeAllocations;

            return results;
        }
    }
}
