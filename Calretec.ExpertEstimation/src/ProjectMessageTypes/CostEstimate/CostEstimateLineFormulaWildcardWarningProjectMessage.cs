/*
 * Builds a warning-level cost estimate message about a formula term that matched wildcard entries,
 * keeping the term and the match count in private fields. The public constructor takes its text
 * from GetErrorMessage and always sets the details to "Warning Wildcard Used". The JSON
 * constructor receives both values with the base fields. Cloning passes the source, view target,
 * entity, line number, line result id and both private values back through the public constructor.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.CostEstimate
{
    /// <summary>
    /// Filed under the cost-estimates heading. Raised when a line formula term matched one or more
    /// wildcard entries as well as an calvetro entry.
    /// </summary>
    [ProjectMessageHeader(ProjectMessageHeading.CostEstimates)]
    public class
        CostEstimateLineFormulaWildcardWarningProjectMessage : ProjectMessage
    {
        /// <summary>
        /// These fields are private, and within this class they are read only when cloning.
        /// </summary>
        private readonly string _candidate;
        private readonly int _wildcardMatchCount;

        public CostEstimateLineFormulaWildcardWarningProjectMessage()
        {
        }

        /// <summary>
        /// The view action is always Highlight, and the text is derived from the candidate and
        /// count, so callers supply neither.
        /// </summary>
        public CostEstimateLineFormulaWildcardWarningProjectMessage(
            ProjectMessageSource projectMessageSource,
            ProjectMessageSource? viewTarget,
            Guid entityId,
            string entityName,
            int costEstimateLineNumber,
            Guid? lineResultId,
            string candidate,
            int wildcardMatchCount)
             : base(projectMessageSource, ProjectMessageViewAction.Highlight, GetErrorMessage(candidate, wildcardMatchCount), "Warning Wildcard Used", entityId, entityName, null, costEstimateLineNumber, lineResultId, viewTarget)
        {
            _candidate = candidate;
            _wildcardMatchCount = wildcardMatchCount;
        }

        [JsonConstructor]
        protected CostEstimateLineFormulaWildcardWarningProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails, Guid entityId, Guid? childEntityId, string candidate, int wildcardMatchCount, List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget, bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            // Assigned after the base constructor has run, so the stored error message is not
            // rebuilt from these values.
            _candidate = candidate;
            _wildcardMatchCount = wildcardMatchCount;
        }


        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // ChildEntityId is passed where the public constructor expects the line result id. A
            // null CostEstimateLineNumber becomes 0 through GetValueOrDefault.
            return new CostEstimateLineFormulaWildcardWarningProjectMessage(this.Source, this.ViewTarget, this.EntityId, this.EntityName, this.CostEstimateLineNumber.GetValueOrDefault(), this.ChildEntityId, _candidate, _wildcardMatchCount);
        }

        /// <summary>
        /// With candidate "Slab" and count 3, this gives "The Formula detected 3 Wildcard match(es)
        /// in addition to an calvetro match for the term 'Slab'."
        /// </summary>
        public static string GetErrorMessage(string candidate, int wildcardMatchCount)
        {
            // String.Format renders a null candidate as an empty string, which leaves the quotes
            // empty. A count of 0 still prints as 0.
            return String.Format("The Formula detected {0} Wildcard match(es) in addition to an calvetro match for the term '{1}'.", wildcardMatchCount, candidate);
        }
    }
}
