/*
 * Editable note with a priority, title and content plus creation and last-modified records; each
 * update takes the project id and returns a bool, and the title and content updates take an
 * optional modifier name.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.ItemNotesAggregate
{
    public interface IItemNote : IIdentifiable, IRecordCreation, IRecordLastModified
    {
        int Priority { get; }
        string Title { get; }
        string Content { get; }
        bool UpdateTitle(Guid projectId, string title, string modifiedBy = default);
        bool UpdateContent(Guid projectId, string content, string modifiedBy = default);
        bool UpdatePriority(Guid projectId, int priority);
    }
}
