/*
 * Keeps a set of project messages that can be replaced from an array, removed for given item ids
 * or cleared entirely, and read back as a sequence.
 */
namespace Calretec.ExpertEstimation.Domain.Entities
{
    using System;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.ProjectMessageTypes;

    public interface IOperateOnExcelLinkData
    {
        IEnumerable<ProjectMessage> ExcelProjectMessages { get; }

        void SetExcelLinkProjectMessage(ProjectMessage[] messages);

        void RemoveExcelProjectMessagesFor(HashSet<Guid> itemIds);

        void ClearExcelProjectMessages();
    }
}
