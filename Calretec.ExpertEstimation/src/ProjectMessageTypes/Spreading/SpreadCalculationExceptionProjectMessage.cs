using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    /// <summary>
    /// The SpreadCalculationExceptionProjectMessage class. Provides the spread exception project message type.
    /// </summary>
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public class SpreadCalculationExceptionProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Raw text of the exception that stopped the spread calculation. The shown message embeds
        /// it; the stored details hold it unchanged.
        /// </summary>
        public readonly string ExceptionMessage;

        /// <summary>
        /// Initializes a new instance of the SpreadCalculationExceptionProjectMessage class.
        /// </summary>
        public SpreadCalculationExceptionProjectMessage()
        {

        }

        /// <summary>
        /// Initializes a new instance of the SpreadCalculationExceptionProjectMessage class.
        /// </summary>
        /// <param name="exceptionMessage">The exception message</param>
        /// <param name="projectId"></param>
        public SpreadCalculationExceptionProjectMessage(string exceptionMessage, Guid projectId) : base(ProjectMessageSource.Spread, ProjectMessageViewAction.None, ProjectMessageTypeResources.SpreadCalculationException + " \r\n'" + exceptionMessage + "'", exceptionMessage, projectId)
        {
            // The displayed message is the resource text, a carriage return and line feed, then
            // the exception text in single quotes. For example, an exception "Divide by zero"
            // shows as the resource line followed by 'Divide by zero' on a new line. A null
            // exception message gives two empty quotes.
            ExceptionMessage = exceptionMessage;
        }

        /// <summary>
        /// Initializes a new instance of the SpreadCalculationExceptionProjectMessage class.
        /// </summary>
        /// <param name="level">The ProjectMessageLevel of this message.</param>
        /// <param name="source">The ProjectMessageSource of this message.</param>
        /// <param name="viewAction">The ProjectMessageViewAction for this message.</param>
        /// <param name="errorMessage">The message associated with the message.</param>
        /// <param name="errorDetails">The details associated with the message.</param>
        /// <param name="entityId">The id of the entity calling this message.</param>
        /// <param name="childEntityId">The id of the entity the calling entity must traverse to find the error.</param>
        /// <param name="exceptionMessage">The exception message</param>
        /// <param name="calculationsPrevented">Identifies the calculations that will be prevented by this message.</param>
        /// <param name="entityName">An informative name for the entity generating the message</param>
        /// <param name="childEntityName">An informative name for the child entity associated with the message.</param>
        /// <param name="costEstimateLineNumber">The line number of the related CostEstimateLine.</param>
        /// <param name="viewTarget">The target for a view request</param>
        /// <param name="consolidateSimilarMessages">Indicates that this message should be consolidated within the UI</param>
        [JsonConstructor]
        protected SpreadCalculationExceptionProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails, Guid entityId, Guid? childEntityId, string exceptionMessage, List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget, bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            // The JSON constructor restores ExceptionMessage directly. The displayed message comes
            // back as it was saved and is not rebuilt from the resource text.
            ExceptionMessage = exceptionMessage;
        }

        /// <summary>
        /// The Default messge level for spread calculation exceptions (Error).
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;

        /// <summary>
        /// Gets the Default message level for the current instance.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;


        /// <summary>
        /// The copy is rebuilt from ExceptionMessage and EntityId only. Message and details are
        /// therefore recomputed, and any level or calculations prevented set after creation are not
        /// carried over. EntityId is passed where the original took the project id.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage()
        {
            return new SpreadCalculationExceptionProjectMessage(ExceptionMessage, EntityId);
        }
    }
}
