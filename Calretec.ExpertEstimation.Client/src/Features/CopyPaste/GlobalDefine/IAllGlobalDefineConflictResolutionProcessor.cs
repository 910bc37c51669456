/*
 * Contract that resolves conflicts between clipboard global defines and the current ones in one
 * call, producing global define conflict results.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.GlobalDefine
{
    public interface IAllGlobalDefineConflictResolutionProcessor
    {
        GlobalDefineConflictResults ResolveAnyConflicts(
            GlobalDefineListClipboardModel clipboardModel,
            IEnumerable<IGlobalDefineDataModel> currentGlobalDefines);
    }
}
