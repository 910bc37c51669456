/*
 * Builds a quotation comparison project message about an over-allocated independent cost estimate,
 * carrying the quoter and comparison names. It derives directly from ProjectMessage, with no line
 * number and a Warning default level. The JSON constructor forwards the base fields and stores
 * both names. The clone passes the names, with EntityId and ChildEntityId, to another constructor
 * of this partial class.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.QuotationComparison
{
    [ProjectMessageHeader(ProjectMessageHeading.QuotationComparison)]
    public partial class QuotationComparisonOverAllocatedIndependentCostEstimateProjectMessage : ProjectMessage
    {
        #region Public Fields

        /// <summary>
        /// Readonly and set only in constructors. Both are null after the parameterless
        /// constructor.
        /// </summary>
        public readonly string QuoterName;
        public readonly string QuoteComparisonName;

        #endregion Public Fields

        #region Constructors

        public QuotationComparisonOverAllocatedIndependentCostEstimateProjectMessage()
        {
        }

        /// <summary>
        /// Both names are matched by name from JSON and assigned after the base call, which has no
        /// parameter for them.
        /// </summary>
        [JsonConstructor]
        protected QuotationComparisonOverAllocatedIndependentCostEstimateProjectMessage
        (
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            string quoterName,
            string quoteComparisonName,
            List<ScheduledCalculationType> calculationsPrevented,
            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages)
            : base
            (
                level,
                source,
                viewAction,
                errorMessage,
                errorDetails,
                entityId,
                calculationsPrevented,
                childEntityId,
                entityName,
                childEntityName,
                costEstimateLineNumber,
                viewTarget,
                consolidateSimilarMessages
            )
        {
            QuoterName = quoterName;
            QuoteComparisonName = quoteComparisonName;
        }
        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Static, so callers can read the level without an instance. DefaultLevel returns the same
        /// value.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel { get => ProjectMessageLevel.Warning; }

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// QuoterName and QuoteComparisonName are both strings, so swapping them here would still
        /// compile.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new QuotationComparisonOverAllocatedIndependentCostEstimateProjectMessage
            (
                QuoterName,
                QuoteComparisonName,
                EntityId,
                ChildEntityId
            );

        #endregion Protected Methods
    }
}
