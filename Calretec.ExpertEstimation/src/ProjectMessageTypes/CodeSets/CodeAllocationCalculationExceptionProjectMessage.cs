/*
 * Builds an error-level code set message for an exception raised while calculating code
 * allocations, recorded against a project id. The text is a resource prefix followed by the quoted
 * exception message. That same message is also passed as the details and kept in ExceptionMessage,
 * so JSON restore and cloning can rebuild the text.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CodeSets
{
    [ProjectMessageHeader(ProjectMessageHeading.CodeSets)]
    public class CodeAllocationCalculationExceptionProjectMessage : ProjectMessage
    {
        public readonly string ExceptionMessage;

        public CodeAllocationCalculationExceptionProjectMessage()
        {
        }

        /// <summary>
        /// With exceptionMessage "Overflow", the text is the resource string, a space, a line
        /// break, then 'Overflow' in single quotes. A null message concatenates as empty and gives
        /// ''.
        /// </summary>
        public CodeAllocationCalculationExceptionProjectMessage(string exceptionMessage, Guid projectId)
            : base(ProjectMessageSource.CodeSetAllocations, ProjectMessageViewAction.None, ProjectMessageTypeResources.CodeAllocationCalculationException + " \r\n'" + exceptionMessage + "'", exceptionMessage, projectId, null, null, null, null, null)
        {
            ExceptionMessage = exceptionMessage;
        }

        [JsonConstructor]
        protected CodeAllocationCalculationExceptionProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails, Guid entityId, Guid? childEntityId
            , string exceptionMessage, List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName,
            int? costEstimateLineNumber, ProjectMessageSource? viewTarget, bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            // Restores the raw exception text separately from the combined error message, so a
            // clone can rebuild the text from it.
            ExceptionMessage = exceptionMessage;
        }

        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // EntityId is passed back as the project id, and the text is rebuilt from
            // ExceptionMessage.
            return new CodeAllocationCalculationExceptionProjectMessage(ExceptionMessage, EntityId);
        }
    }
}
