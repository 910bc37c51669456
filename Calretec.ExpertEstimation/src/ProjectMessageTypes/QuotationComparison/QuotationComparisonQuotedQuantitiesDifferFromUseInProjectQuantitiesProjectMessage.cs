/*
 * Builds a quotation comparison project message carrying a comparison name and a single
 * ResourceNames string, with a Warning default level. It derives directly from ProjectMessage and
 * has no line number. The JSON constructor forwards the base fields and stores the two strings.
 * The clone passes them, with EntityId alone, to another constructor of this partial class.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.QuotationComparison
{
    [ProjectMessageHeader(ProjectMessageHeading.QuotationComparison)]
    public partial class QuotationComparisonQuotedQuantitiesDifferFromUseInProjectQuantitiesProjectMessage : ProjectMessage
    {
        #region Public Fields

        public readonly string QuoteComparisonName;
        /// <summary>
        /// A single string, not a list, so any set of resources is held in this one value as given.
        /// </summary>
        public readonly string ResourceNames;

        #endregion Public Fields

        #region Constructors

        public QuotationComparisonQuotedQuantitiesDifferFromUseInProjectQuantitiesProjectMessage()
        {
        }

        /// <summary>
        /// quoteComparisonName and resourceNames are bound by name from JSON and set after the base
        /// call.
        /// </summary>
        [JsonConstructor]
        protected QuotationComparisonQuotedQuantitiesDifferFromUseInProjectQuantitiesProjectMessage
        (
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            string quoteComparisonName,
            string resourceNames,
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
            QuoteComparisonName = quoteComparisonName;
            ResourceNames = resourceNames;
        }
        #endregion Constructors

        #region Public Properties

        public static ProjectMessageLevel DefaultMessageLevel { get => ProjectMessageLevel.Warning; }

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Only three values are passed. ChildEntityId is not among them, so this method does not
        /// copy any child id on this instance.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new QuotationComparisonQuotedQuantitiesDifferFromUseInProjectQuantitiesProjectMessage
            (
                QuoteComparisonName,
                ResourceNames,
                EntityId
            );

        #endregion Protected Methods
    }
}
