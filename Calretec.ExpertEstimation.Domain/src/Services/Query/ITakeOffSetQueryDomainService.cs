/*
 * Declares take-off set queries: arrays for a whole project, a single set by id, request-wrapped
 * take-off and clipboard lookups, and a conflict check for clipboard models.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    using ClipboardModel;
    using Dtos;
    using Calretec.ExpertEstimation.Dtos.TakeOffs.Query;
    using Calretec.ExpertEstimation.Dtos.TakeOffSets;
    using System;
    using Calretec.ExpertEstimation.Dtos;

    public interface ITakeOffSetQueryDomainService
    {
        TakeOffSetDto[] GetAllForProject(Guid projectId);

        TakeOffSetDto GetTakeOffSet(Guid projectId, Guid takeOffSetId);

        /// <summary>
        /// Its arguments come wrapped in RequestBase&lt;GetTakeOffRequest&gt; rather than as raw
        /// ids, as with GetTakeOffSetForClipboard.
        /// </summary>
        GetTakeOffResponse GetTakeOff(RequestBase<GetTakeOffRequest> request);

        TakeOffSetWithAttributesDto[] GetTakeOffsWithAttributes(Guid projectId);

        GetTakeOffSetForClipboardResponse GetTakeOffSetForClipboard(RequestBase<GetTakeOffSetForClipboardRequest> request);

        /// <summary>
        /// Takes the clipboard models about to be pasted and returns an array of conflict DTOs for
        /// the project.
        /// </summary>
        TakeOffSetsConflictDto[] GetTakeOffSetConflicts(Guid projectId, TakeOffSetClipboardModel[] itemsToPaste);
    }
}
