/*
 * Builds a quotation comparison project message for a quote line, carrying its line number, quote
 * line id, resource name, quoter name and comparison name in readonly fields. It derives directly
 * from ProjectMessage and has a Warning default level. The JSON constructor forwards the base
 * fields and stores the five values. The clone passes them, with EntityId and a non-nullable child
 * id, to another constructor of this partial class.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.QuotationComparison
{
    [ProjectMessageHeader(ProjectMessageHeading.QuotationComparison)]
    public partial class QuotationComparisonQuoteLineCalculatedRateZeroProjectMessage : ProjectMessage
    {
        #region Public Fields

        /// <summary>
        /// A plain int, so unlike the overhead schedule messages this line number cannot be null.
        /// </summary>
        public readonly int LineNumber;
        public readonly Guid QuoteLineId;
        public readonly string QuoterName;
        public readonly string QuoteComparisonName;
        public readonly string ResourceName;

        #endregion Public Fields

        #region Constructors

        public QuotationComparisonQuoteLineCalculatedRateZeroProjectMessage()
        {
        }

        /// <summary>
        /// The five extra values are bound by name from JSON. Their order here, with quoteLineId
        /// between quoterName and quoteComparisonName, can therefore differ from the clone's call
        /// without effect.
        /// </summary>
        [JsonConstructor]
        protected QuotationComparisonQuoteLineCalculatedRateZeroProjectMessage
        (
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            int lineNumber,
            string resourceName,
            string quoterName,
            Guid quoteLineId,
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
            LineNumber = lineNumber;
            ResourceName = resourceName;
            QuoterName = quoterName;
            QuoteLineId = quoteLineId;
            QuoteComparisonName = quoteComparisonName;
        }
        #endregion Constructors

        #region Public Properties

        public static ProjectMessageLevel DefaultMessageLevel { get => ProjectMessageLevel.Warning; }

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// GetValueOrDefault turns the nullable ChildEntityId into a plain Guid. QuoteLineId comes
        /// last, after the child id.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new QuotationComparisonQuoteLineCalculatedRateZeroProjectMessage
            (
                LineNumber,
                ResourceName,
                QuoterName,
                QuoteComparisonName,
                EntityId,
                ChildEntityId.GetValueOrDefault(),
                QuoteLineId
            );

        #endregion Protected Methods
    }
}
