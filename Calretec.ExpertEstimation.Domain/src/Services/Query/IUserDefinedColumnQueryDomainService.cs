/*
 * Declares two conflict checks of the same shape, one for resources and one for schedules: a
 * project id and clipboard models go in, and an enumerable of UserDefinedColumnConflictDto comes
 * out.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    using ClipboardModel;
    using Calretec.ExpertEstimation.Dtos.UserDefinedColumns;
    using System;
    using System.Collections.Generic;

    public interface IUserDefinedColumnQueryDomainService
    {
        IEnumerable<UserDefinedColumnConflictDto> GetResourceConflicts(Guid projectId, IEnumerable<UserDefinedColumnClipboardModel> clipboardModels);
        /// <summary>
        /// Its parameter is named candidates, not clipboardModels, so callers passing arguments by
        /// name must use each method's own name.
        /// </summary>
        IEnumerable<UserDefinedColumnConflictDto> GetScheduleConflicts(Guid projectId, IEnumerable<UserDefinedColumnClipboardModel> candidates);
    }
}
