using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CodeSets
{
    public partial class CodeSetMisallocatedCostProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public CodeSetMisallocatedCostProjectMessage(string codeSetName, Guid entityId)
            : base(ProjectMessageSource.CodeSetAllocations, ProjectMessageViewAction.None, ProjectMessageTypeResources.CodeSetMisallocatedCost.FormatWith(codeSetName), null, entityId, entityName: codeSetName)
        {
            CodeSetName = codeSetName;
        }
    }
}
