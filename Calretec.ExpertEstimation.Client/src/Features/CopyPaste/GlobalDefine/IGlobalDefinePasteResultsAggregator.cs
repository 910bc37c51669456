/*
 * Contract that builds global define conflict results from the decisions and the current global
 * defines. No clipboard model is passed in.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.GlobalDefine
{
    public interface IGlobalDefinePasteResultsAggregator
    {
        GlobalDefineConflictResults Process(GlobalDefineConflictResolutionDecisions decisions,
            IEnumerable<IGlobalDefineDataModel> currentGlobalDefines);
    }
}
