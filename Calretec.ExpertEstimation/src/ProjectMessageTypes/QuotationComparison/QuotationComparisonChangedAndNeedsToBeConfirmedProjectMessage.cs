/*
 * Builds a project message under the quotation comparison heading that carries a quoter name and a
 * comparison name. It derives directly from ProjectMessage, has no line number and has an Error
 * default level. The JSON constructor restores the base fields and the two names. The clone passes
 * the names, with EntityId and ChildEntityId, to another constructor of this partial class.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.QuotationComparison
{
    [ProjectMessageHeader(ProjectMessageHeading.QuotationComparison)]
    public partial class QuotationComparisonChangedAndNeedsToBeConfirmedProjectMessage : ProjectMessage
    {
        #region Public Fields

        /// <summary>
        /// Readonly, so set only in constructors. An instance from the parameterless constructor
        /// leaves both null.
        /// </summary>
        public readonly string QuoterName;
        public readonly string QuoteComparisonName;

        #endregion Public Fields

        #region Constructors

        public QuotationComparisonChangedAndNeedsToBeConfirmedProjectMessage()
        {
        }

        /// <summary>
        /// quoterName and quoteComparisonName are bound by name from JSON and stored after the base
        /// call, which takes no line number.
        /// </summary>
        [JsonConstructor]
        protected QuotationComparisonChangedAndNeedsToBeConfirmedProjectMessage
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

        public static ProjectMessageLevel DefaultMessageLevel { get => ProjectMessageLevel.Error; }

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// ChildEntityId is passed as it stands, still nullable, unlike the quote line messages,
        /// which convert it.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new QuotationComparisonChangedAndNeedsToBeConfirmedProjectMessage(QuoterName, QuoteComparisonName, EntityId, ChildEntityId);

        #endregion Protected Methods
    }
}
