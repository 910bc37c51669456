/*
 * Builds a quotation comparison project message about an under-allocated independent cost
 * estimate, carrying the quoter and comparison names. It derives directly from ProjectMessage,
 * with no line number and a Warning default level. The JSON constructor forwards the base fields
 * and stores both names. The clone passes the names, with EntityId and ChildEntityId, to another
 * constructor of this partial class.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.QuotationComparison
{
    [ProjectMessageHeader(ProjectMessageHeading.QuotationComparison)]
    public partial class QuotationComparisonUnderAllocatedIndependentCostEstimateProjectMessage : ProjectMessage
    {
        #region Public Fields

        /// <summary>
        /// Readonly and assignable only in constructors. Both stay null after the parameterless
        /// constructor.
        /// </summary>
        public readonly string QuoterName;
        public readonly string QuoteComparisonName;

        #endregion Public Fields

        #region Constructors

        public QuotationComparisonUnderAllocatedIndependentCostEstimateProjectMessage()
        {
        }

        /// <summary>
        /// quoterName and quoteComparisonName are matched by name from JSON and stored after the
        /// base call, which takes no line number.
        /// </summary>
        [JsonConstructor]
        protected QuotationComparisonUnderAllocatedIndependentCostEstimateProjectMessage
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

        public static ProjectMessageLevel DefaultMessageLevel { get => ProjectMessageLevel.Warning; }

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Both names are strings, so swapping them here would still compile. ChildEntityId is
        /// passed on still nullable.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new QuotationComparisonUnderAllocatedIndependentCostEstimateProjectMessage(QuoterName, QuoteComparisonName, EntityId, ChildEntityId);

        #endregion Protected Methods
    }
}
