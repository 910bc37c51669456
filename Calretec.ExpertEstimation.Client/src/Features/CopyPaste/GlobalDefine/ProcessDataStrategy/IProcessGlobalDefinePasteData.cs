/*
 * Ordered strategy contract that acts on global define conflict results, using the decisions and
 * the current global defines, and returns nothing.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.GlobalDefine.ProcessDataStrategy
{
    public interface IProcessGlobalDefinePasteData:IHaveAProcessOrder
    {
        void Process(GlobalDefineConflictResults results,
            GlobalDefineConflictResolutionDecisions decisions,
            IEnumerable<IGlobalDefineDataModel> currentGlobalDefines);
    }
}
