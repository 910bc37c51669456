/*
 * Reports a project currency whose exchange rate is one. It is built like the missing-currency
 * message: the code is formatted into a resource string, the project id is the entity id, the code
 * fills the entity-name position, and the view action is Highlight. The default level is Error.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Currency
{
    [ProjectMessageHeader(ProjectMessageHeading.Currency)]
    public class CurrencyExchangeRateOfOneProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Set only by constructors; null after the parameterless constructor until deserialization
        /// supplies it.
        /// </summary>
        public readonly string CurrencyCode;

        public CurrencyExchangeRateOfOneProjectMessage()
        {
            // serialization only
        }

        /// <summary>
        /// errorDetails is an empty string, and the code appears both in the formatted text and as
        /// the entity name.
        /// </summary>
        public CurrencyExchangeRateOfOneProjectMessage(string currencyCode, Guid projectId) : base(ProjectMessageSource.ProjectCurrencies, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.CurrencyExchangeRateOfOne.FormatWith(currencyCode), string.Empty, projectId, currencyCode)
        {
            CurrencyCode = currencyCode;
        }

        /// <summary>
        /// Newtonsoft matches currencyCode to the serialized field by name; this is the only way a
        /// deserialized instance gets its code.
        /// </summary>
        [JsonConstructor]
        protected CurrencyExchangeRateOfOneProjectMessage(
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            string currencyCode,
            System.Collections.Generic.List<ScheduledCalculationType> calculationsPrevented,
            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages
        ) : base(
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
            CurrencyCode = currencyCode;
        }

        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// Rebuilds from CurrencyCode and EntityId, so the message text comes from the current
        /// resource again.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() => new CurrencyExchangeRateOfOneProjectMessage(CurrencyCode, EntityId);
    }
}
