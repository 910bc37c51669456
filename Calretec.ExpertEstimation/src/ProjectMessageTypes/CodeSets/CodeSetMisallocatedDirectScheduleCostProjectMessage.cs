/*
 * Carries a warning-level code set message that holds a code set name and a line number. The JSON
 * constructor restores both values along with the base fields. Cloning builds a new message from
 * the name, EntityId, the line number and ChildEntityId, in that argument order.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CodeSets
{
    [ProjectMessageHeader(ProjectMessageHeading.CodeSets)]

    public partial class CodeSetMisallocatedDirectScheduleCostProjectMessage : ProjectMessage
    {
        public readonly string CodeSetName;
        /// <summary>
        /// Kept separately from the base cost estimate line number. The JSON constructor takes both
        /// values and stores only this one here.
        /// </summary>
        public readonly int LineNumber;

        public CodeSetMisallocatedDirectScheduleCostProjectMessage()
        {
        }

        [JsonConstructor]
        protected CodeSetMisallocatedDirectScheduleCostProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails,
            Guid entityId, Guid? childEntityId, string codeSetName, int lineNumber, List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName, int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget, bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            // Both values are set after the base constructor has run, so the base cannot depend on
            // them.
            CodeSetName = codeSetName;
            LineNumber = lineNumber;
        }


        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // ChildEntityId is kept in the copy, but level and text are not taken from this
            // instance.
            return new CodeSetMisallocatedDirectScheduleCostProjectMessage(CodeSetName, EntityId, LineNumber, ChildEntityId);
        }
    }
}
