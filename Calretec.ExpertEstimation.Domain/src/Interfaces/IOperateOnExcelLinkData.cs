/*
 * Manages Excel link project messages: read them, set them from an array, remove those for the
 * given item ids, or clear them all.
 */
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface IOperateOnExcelLinkData
    {
        IEnumerable<ProjectMessage> ExcelProjectMessages { get; }
        void SetExcelLinkProjectMessage(ProjectMessage[] messages);
        void RemoveExcelProjectMessagesFor(HashSet<Guid> itemIds);
        void ClearExcelProjectMessages();
    }
}
