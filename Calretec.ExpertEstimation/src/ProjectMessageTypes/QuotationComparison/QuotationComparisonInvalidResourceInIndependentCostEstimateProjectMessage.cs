/*
 * Builds a quotation comparison project message about a resource in an independent cost estimate,
 * carrying the resource, quoter and comparison names in readonly fields. It derives directly from
 * ProjectMessage, with no line number and an Error default level. The JSON constructor forwards
 * the base fields and stores the three names. The clone passes the names, with EntityId and
 * ChildEntityId, to another constructor of this partial class.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.QuotationComparison
{
    [ProjectMessageHeader(ProjectMessageHeading.QuotationComparison)]
    public partial class QuotationComparisonInvalidResourceInIndependentCostEstimateProjectMessage : ProjectMessage
    {
        #region Public Fields

        /// <summary>
        /// Set only by constructors. The parameterless constructor leaves all three null.
        /// </summary>
        public readonly string ResourceName;
        public readonly string QuoterName;
        public readonly string QuoteComparisonName;

        #endregion Public Fields

        #region Constructors

        public QuotationComparisonInvalidResourceInIndependentCostEstimateProjectMessage()
        {
        }

        /// <summary>
        /// The three names are bound by name from JSON, so their position among the parameters does
        /// not matter to deserialization.
        /// </summary>
        [JsonConstructor]
        protected QuotationComparisonInvalidResourceInIndependentCostEstimateProjectMessage
        (
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            string resourceName,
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
            ResourceName = resourceName;
            QuoterName = quoterName;
            QuoteComparisonName = quoteComparisonName;
        }
        #endregion Constructors

        #region Public Properties

        public static ProjectMessageLevel DefaultMessageLevel { get => ProjectMessageLevel.Error; }

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// The arguments are positional: ResourceName, QuoterName, QuoteComparisonName, EntityId,
        /// ChildEntityId. Because all three names are strings, swapping two of them would still
        /// compile.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new QuotationComparisonInvalidResourceInIndependentCostEstimateProjectMessage
            (
                ResourceName,
                QuoterName,
                QuoteComparisonName,
                EntityId,
                ChildEntityId
            );

        #endregion Protected Methods
    }
}
