/*
 * Gathers the Data Relay conflicts by handing one shared decisions object to each registered
 * extractor. Each extractor writes into that object, so one with a higher ProcessOrder sees what
 * earlier ones added.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.DataRelay
{
    /// <summary>
    /// Runs every Data Relay conflict extractor over one relayed schedule, in ascending ProcessOrder,
    /// into one decisions object started from the given default decisions.
    /// </summary>
    public class DataRelayConflictExtractor : IAllDataRelayConflictExtractor
    {
        private readonly IEnumerable<IDataRelayConflictExtractor> _conflictExtractors;

        public DataRelayConflictExtractor(IEnumerable<IDataRelayConflictExtractor> conflictExtractors)
        {
            _conflictExtractors = conflictExtractors;
        }

        public DataRelayConflictResolutionDecisions GetAllConflicts(DefaultConflictResolutionDecisions defaultDecisions, DataRelayCostScheduleClipboardModel clipboardModel)
        {
            // The scope is always Global for a Data Relay paste.
            var result = new DataRelayConflictResolutionDecisions(defaultDecisions, ResolutionScope.Global);

            // OrderBy is stable, so extractors with equal ProcessOrder run in registration order.
            // With no extractors, the result holds only the defaults.
            _conflictExtractors.OrderBy(i => i.ProcessOrder)
                .ForEach(i => i.PopulateResolutionDecision(clipboardModel, result));

            return result;
        }
    }
}
