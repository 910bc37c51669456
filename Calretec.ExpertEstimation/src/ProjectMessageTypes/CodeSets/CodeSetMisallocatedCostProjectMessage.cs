/*
 * Carries a warning-level code set message that names a code set. The JSON constructor restores
 * CodeSetName along with the base fields. Cloning builds a new message from CodeSetName and
 * EntityId only.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CodeSets
{
    [ProjectMessageHeader(ProjectMessageHeading.CodeSets)]
    public partial class CodeSetMisallocatedCostProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Readonly, so after construction this name can change only through the JSON constructor
        /// or a new instance.
        /// </summary>
        public readonly string CodeSetName;

        public CodeSetMisallocatedCostProjectMessage()
        {
        }

        [JsonConstructor]
        protected CodeSetMisallocatedCostProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails, Guid entityId, Guid? childEntityId
             , string codeSetName, List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName,
            int? costEstimateLineNumber, ProjectMessageSource? viewTarget, bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            // This is the only value restored beyond the base fields, and it is set after the base
            // constructor has already run.
            CodeSetName = codeSetName;
        }

        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // Child entity id, level and text are not carried into the copy.
            return new CodeSetMisallocatedCostProjectMessage(CodeSetName, EntityId);
        }
    }
}
