using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.GlobalDefine.ProcessDataStrategy;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.GlobalDefine
{
    /// <summary>
    /// Turns the decisions of a global define paste into paste requests: every global define paste
    /// data processor fills the same results object, in ascending ProcessOrder.
    /// </summary>
    public class GlobalDefinePasteResultsAggregator : IGlobalDefinePasteResultsAggregator
    {
        private readonly IEnumerable<IProcessGlobalDefinePasteData> _pasteDataProcessors;

        public GlobalDefinePasteResultsAggregator(IEnumerable<IProcessGlobalDefinePasteData> pasteDataProcessors)
        {
            _pasteDataProcessors = pasteDataProcessors;
        }

        public GlobalDefineConflictResults Process(GlobalDefineConflictResolutionDecisions decisions,
            IEnumerable<IGlobalDefineDataModel> currentGlobalDefines)
        {
            var results = new GlobalDefineConflictResults();

            _pasteDataProcessors.OrderBy(i => i.ProcessOrder)
                .ForEach(i => i.Process(results, decisions, currentGlobalDefines));

            return results;
        }
    }
}
