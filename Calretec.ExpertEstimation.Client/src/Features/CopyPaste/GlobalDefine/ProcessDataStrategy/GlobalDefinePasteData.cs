using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource.ProcessDataStrategy;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.GlobalDefine.ProcessDataStrategy
{
    /// <summary>
    /// Queues the pasted global defines: the project lacks the non-conflicting ones, so they are pasted
    /// as they are; a conflicting one is pasted under a unique name when its decision (or the default)
    /// is to keep both, and left out when the project's define is kept.
    /// </summary>
    public class GlobalDefinePasteData : IProcessGlobalDefinePasteData
    {
        public int ProcessOrder => 1;

        public void Process(GlobalDefineConflictResults results,
            GlobalDefineConflictResolutionDecisions decisions,
            IEnumerable<IGlobalDefineDataModel> currentGlobalDefines)
        {
            if (results == null) throw new ArgumentNullException(nameof(results));
            if (decisions == null) throw new ArgumentNullException(nameof(decisions));

            var allNames = (currentGlobalDefines ?? Enumerable.Empty<IGlobalDefineDataModel>()).Select(i => i.Name).ToList();

            decisions.NonConflictingGlobals.ForEach(g =>
                GlobalDefinesPasteData.ProcessGlobalsToPaste(g.Value, results.Globals, allNames));

            decisions.ConflictedGlobals
                .Where(i => i.Value.GetValueOrDefault(decisions.DefaultGlobalDecision) == GlobalResolutionDecision.KeepBothItems)
                .ForEach(i => GlobalDefinesPasteData.ProcessGlobalsToPaste(i.Key.Reference, results.Globals, allNames));
        }
    }
}
