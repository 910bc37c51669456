/*
 * Builds a quotation comparison project message for a quote line, holding its line number, quote
 * line id, resource name, quoter name and comparison name in readonly fields. It derives directly
 * from ProjectMessage, has its own int LineNumber and uses a Warning default level. The JSON
 * constructor hands the base fields on and stores the five values. The clone passes them, with
 * EntityId and a non-nullable child id, to another constructor of this partial class.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.QuotationComparison
{
    [ProjectMessageHeader(ProjectMessageHeading.QuotationComparison)]
    public partial class QuotationComparisonQuoteLineFactoredQuantityZeroProjectMessage : ProjectMessage
    {
        #region Public Fields

        /// <summary>
        /// Declared as int rather than int?, so this message always holds a concrete line number.
        /// </summary>
        public readonly int LineNumber;
        public readonly Guid QuoteLineId;
        public readonly string QuoterName;
        public readonly string QuoteComparisonName;
        public readonly string ResourceName;

        #endregion Public Fields

        #region Constructors

        public QuotationComparisonQuoteLineFactoredQuantityZeroProjectMessage()
        {
        }

        /// <summary>
        /// Newtonsoft.Json matches the extra parameters by name, so their order here does not have
        /// to follow the order the clone uses.
        /// </summary>
        [JsonConstructor]
        protected QuotationComparisonQuoteLineFactoredQuantityZeroProjectMessage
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
        /// ChildEntityId is converted with GetValueOrDefault because the target takes a plain Guid.
        /// The order is line number, the three names, entity id, child id, then QuoteLineId.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new QuotationComparisonQuoteLineFactoredQuantityZeroProjectMessage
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
