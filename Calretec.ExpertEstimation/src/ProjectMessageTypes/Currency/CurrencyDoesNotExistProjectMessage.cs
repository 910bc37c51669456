/*
 * Reports that a currency code used by a project has no matching currency. The public constructor
 * formats the code into a resource message, uses the project id as the entity id, and passes the
 * code in the position other messages use for an entity name. Errors are raised at Error level by
 * default, and the view action is Highlight.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Currency
{
    [ProjectMessageHeader(ProjectMessageHeading.Currency)]
    public class CurrencyDoesNotExistProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Readonly field, so only constructors set it; the parameterless constructor leaves it
        /// null.
        /// </summary>
        public readonly string CurrencyCode;

        public CurrencyDoesNotExistProjectMessage()
        {
            // serialization only
        }

        /// <summary>
        /// Example: code "XYZ" is inserted into the CurrencyDoesNotExist resource by FormatWith,
        /// and errorDetails is an empty string rather than null.
        /// </summary>
        public CurrencyDoesNotExistProjectMessage(string currencyCode, Guid projectId) : base(ProjectMessageSource.ProjectCurrencies, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.CurrencyDoesNotExist.FormatWith(currencyCode), string.Empty, projectId, currencyCode)
        {
            CurrencyCode = currencyCode;
        }

        /// <summary>
        /// Newtonsoft binds currencyCode by name, since readonly fields cannot be set after
        /// construction without this path.
        /// </summary>
        [JsonConstructor]
        protected CurrencyDoesNotExistProjectMessage(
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
        /// Only CurrencyCode and EntityId are reused; the message text is formatted again from the
        /// resource.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() => new CurrencyDoesNotExistProjectMessage(CurrencyCode, EntityId);
    }
}
