/*
 * Reports, at the Error level, an overhead cost estimate line that refers to a direct cost user
 * column that does not exist. The public constructor formats a description resource with the line
 * number and the column name. It passes the result, together with the source, view target, entity
 * and line, to MissingUserColumnProjectMessageBase, which holds these values. The private JSON
 * constructor forwards every stored field as it is.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.OverheadCostEstimate
{
    [ProjectMessageHeader(ProjectMessageHeading.CostEstimates)]
    public sealed class OverheadCostEstimateReferencesMissingDirectCostUserColumnProjectMessage : MissingUserColumnProjectMessageBase
    {
        public OverheadCostEstimateReferencesMissingDirectCostUserColumnProjectMessage()
        {
        }

        /// <summary>
        /// The line number and the column name go to FormatWith in that order. Swapping them would
        /// fill the resource's placeholders the wrong way round.
        /// </summary>
        public OverheadCostEstimateReferencesMissingDirectCostUserColumnProjectMessage(ProjectMessageSource projectMessageSource, 
            ProjectMessageSource? viewTarget, string userDefinedColumn, Guid entityId, int lineNumber)
            : base(projectMessageSource, viewTarget, userDefinedColumn, entityId, lineNumber,
                ProjectMessageTypeResources.OverheadCostEstimateReferencesMissingDirectCostUserColumnProjectMessageDescription.FormatWith(lineNumber, userDefinedColumn))
        {
        }

        /// <summary>
        /// Newtonsoft.Json can call this constructor even though it is private, because it carries
        /// JsonConstructor. The class is sealed, so no subclass needs access to it.
        /// </summary>
        [JsonConstructor]
        private OverheadCostEstimateReferencesMissingDirectCostUserColumnProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction,
            string errorMessage, string errorDetails, Guid entityId, Guid? childEntityId, string userDefinedColumn, int lineNumber, List<ScheduledCalculationType> calculationsPrevented, 
            string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget, bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, childEntityId, userDefinedColumn, lineNumber, calculationsPrevented,
                entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
        }

        /// <summary>
        /// Both the static and the instance default levels resolve to Error.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // The clone rebuilds the message from the five values held by the base, so the
            // description is formatted again from UserDefinedColumn and LineNumber.
            return new OverheadCostEstimateReferencesMissingDirectCostUserColumnProjectMessage(Source, ViewTarget, 
                UserDefinedColumn, EntityId, LineNumber);
        }
    }
}
