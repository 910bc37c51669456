using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.DataRelay.DataRelayPasteStrategies;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.DataRelay
{
    /// <summary>
    /// Turns the decisions of a Data Relay paste into the data to paste: every Data Relay paste data
    /// processor fills the same results object, in ascending ProcessOrder.
    /// </summary>
    public class DataRelayCostScheduleConflictResultAggregator : IDataRelayCostScheduleConflictResultAggregator
    {
        private readonly IEnumerable<IProcessDataRelayPasteData> _pasteDataProcessors;

        public DataRelayCostScheduleConflictResultAggregator(IEnumerable<IProcessDataRelayPasteData> pasteDataProcessors)
        {
            _pasteDataProcessors = pasteDataProcessors;
        }

        public CostScheduleConflictResults Process(DataRelayCostScheduleClipboardModel clipboardModel, DataRelayConflictResolutionDecisions decisions)
        {
            var results = new CostScheduleConflictResults();

            _pasteDataProcessors.OrderBy(i => i.ProcessOrder)
                .ForEach(i => i.Process(results, clipboardModel, decisions));

            results.IncludeCodeSetAllocations = decisions.DefaultCodeAllocationDecision ==
                                                CodeAllocationDecision.IncludeAllocations;

            return results;
        }
    }
}
