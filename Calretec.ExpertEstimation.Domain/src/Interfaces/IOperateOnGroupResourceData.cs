/*
 * Manages group resource project messages: read them, set them from an array, remove those for the
 * given item ids, or clear them all.
 */
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface IOperateOnGroupResourceData
    {
        IEnumerable<ProjectMessage> GroupResourceMessages { get; }
        void SetGroupResourceMessage(ProjectMessage[] messages);
        void RemoveGroupResourceProjectMessageFor(HashSet<Guid> itemIds);
        void ClearGroupResourceProjectMessages();
    }
}
