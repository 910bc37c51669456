/*
 * Holds group resource project messages: they are set from an array, removed for a given set of
 * item ids or cleared, and read back as an enumerable.
 */
namespace Calretec.ExpertEstimation.Domain.Entities
{
    using System;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.ProjectMessageTypes;

    public interface IOperateOnGroupResourceData
    {
        IEnumerable<ProjectMessage> GroupResourceMessages { get; }

        void SetGroupResourceMessage(ProjectMessage[] messages);

        void RemoveGroupResourceProjectMessageFor(HashSet<Guid> itemIds);

        void ClearGroupResourceProjectMessages();
    }
}
