/*
 * Contract that compares a clipboard list of global defines with the current project's defines and
 * returns the resolution decisions for them.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.GlobalDefine
{
    public interface IAllGlobalDefineConflictExtractor
    {
        GlobalDefineConflictResolutionDecisions GetAllConflicts(
            GlobalDefineListClipboardModel clipboardModel,
            IEnumerable<IGlobalDefineDataModel> currentProjectDefines);
    }
}
