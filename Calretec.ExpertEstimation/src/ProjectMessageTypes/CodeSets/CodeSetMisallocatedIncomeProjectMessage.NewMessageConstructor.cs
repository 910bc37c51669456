using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CodeSets
{
    public partial class CodeSetMisallocatedIncomeProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public CodeSetMisallocatedIncomeProjectMessage(string codeSetName, Guid entityId)
            : base(ProjectMessageSource.CodeSetAllocations, ProjectMessageViewAction.None, ProjectMessageTypeResources.CodeSetMisallocatedIncome.FormatWith(codeSetName), null, entityId, entityName: codeSetName)
        {
            CodeSetName = codeSetName;
        }
    }
}
