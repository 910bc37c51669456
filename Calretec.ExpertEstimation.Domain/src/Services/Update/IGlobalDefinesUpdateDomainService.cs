/*
 * Declares changes to a project's global defines: saving edits, adding defines from a spreadsheet,
 * pasting, removing spreadsheet links and renaming. Each method takes the project id first.
 */
using System;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.WebServices.GlobalDefine;
using Calretec.ExpertEstimation.WebServices.ProjectAttachments;
using Calretec.ExpertEstimation.WebServices.Shared.Responses;
using UpdateQuantityRequestDto = Calretec.ExpertEstimation.WebServices.Shared.UpdateQuantityRequestDto;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IGlobalDefinesUpdateDomainService
    {
        /// <summary>
        /// Update takes the edited define list, the caller's project locks and the prorata quantity
        /// requests together in one call.
        /// </summary>
        SaveResponse Update(Guid projectId, GlobalDefineListDto globalDefineList, LockDto[] projectLocks, UpdateQuantityRequestDto[] prorataRequests);
        SyncSpreadsheetDefinesResponse AddSpreadsheetDefines(Guid projectId, SyncSpreadsheetDefinesRequest request);
        PasteGlobalDefinesResponse Paste(Guid projectId, GlobalDefinePasteRequestDto[] globalDefinePasteRequests);
        void RemoveSpreadsheetLinks(Guid projectId, Guid[] ids);
        /// <summary>
        /// Rename identifies the define by its old name rather than by an id, and it takes locks as
        /// Update does.
        /// </summary>
        RenameGlobalDefineResponse Rename(Guid projectId, string oldName, string newName, LockDto[] locks);
    }
}
