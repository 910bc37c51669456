using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CodeSets
{
    public partial class CodeSetMisallocatedOverheadScheduleCostProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public CodeSetMisallocatedOverheadScheduleCostProjectMessage(string codeSetName, Guid entityId, int lineNumber, Guid? childEntityId = null)
            : base(ProjectMessageSource.CodeSetAllocations, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.CodeSetMisallocatedOverheadScheduleCostProjectMessageDescription.FormatWith(codeSetName, lineNumber), null, entityId, entityName: codeSetName, childEntityId: childEntityId)
        {
            CodeSetName = codeSetName;
            LineNumber = lineNumber;
        }
    }
}
