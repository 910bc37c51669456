/*
 * Carries an exception's message and inner message against a direct cost schedule line, as an
 * error-level message that highlights the line. The exception text becomes the base error message
 * and the inner text becomes the details. Both are also kept in their own properties so that
 * cloning can pass them back into the public constructor. The JSON constructor reads the two
 * exception texts separately from the base text and details.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.DirectCostSchedule
{
    /// <summary>
    /// Filed under the DirectCostSchedule heading, like the other line messages here.
    /// </summary>
    [ProjectMessageHeader(ProjectMessageHeading.DirectCostSchedule)]
    public class DirectCostScheduleExceptionProjectMessage : DirectCostScheduleProjectMessageWithLineNumber
    {
        /// <summary>
        /// Holds the same text the public constructor gives the base as errorMessage; cloning reads
        /// it from here.
        /// </summary>
        public string ExceptionMessage { get; set; }
        /// <summary>
        /// Holds the same text the public constructor gives the base as errorDetails.
        /// </summary>
        public string InnerExceptionMessage { get; set; }

        /// <summary>
        /// Leaves both exception properties null.
        /// </summary>
        public DirectCostScheduleExceptionProjectMessage()
        { }

        /// <summary>
        /// The caller chooses the source. The exception text is used both as errorMessage and as
        /// ExceptionMessage, and the inner text both as errorDetails and as InnerExceptionMessage.
        /// The line number goes to the base as an int? and as its text.
        /// </summary>
        public DirectCostScheduleExceptionProjectMessage(ProjectMessageSource projectMessageSource,
                                                         string exceptionMessage,
                                                         string innerExceptionMessage,
                                                         Guid entityId,
                                                         int? lineNumber)
            : base(projectMessageSource,
                   ProjectMessageViewAction.Highlight,
                   exceptionMessage,
                   innerExceptionMessage,
                   entityId,
                   lineNumber,
                   lineNumber.ToString())
        {
            // These are plain auto-properties with public setters, so changing them later leaves
            // the base error message and details as they were.
            ExceptionMessage = exceptionMessage;
            InnerExceptionMessage = innerExceptionMessage;
        }

        /// <summary>
        /// Json.NET calls this constructor when deserializing and matches JSON property names to
        /// these parameter names, so renaming a parameter stops its value from binding.
        /// exceptionMessage and errorMessage bind independently, so stored JSON may give them
        /// different values.
        /// </summary>
        [JsonConstructor]
        protected DirectCostScheduleExceptionProjectMessage(
                                                         ProjectMessageLevel level,
                                                         ProjectMessageSource source,
                                                         ProjectMessageViewAction viewAction,
                                                         int? lineNumber,
                                                         string errorMessage,
                                                         string errorDetails,
                                                         string exceptionMessage,
                                                         string innerExceptionMessage,
                                                         Guid entityId,
                                                         Guid? childEntityId,
                                                         List<ScheduledCalculationType> calculationsPrevented,
                                                         string entityName,
                                                         string childEntityName,
                                                         int? costEstimateLineNumber,
                                                         ProjectMessageSource? viewTarget,
                                                         bool consolidateSimilarMessages)
            : base(
                  level: level,
                  source: source,
                  viewAction: viewAction,
                  errorMessage: errorMessage,
                  errorDetails: errorDetails,
                  entityId: entityId,
                  lineNumber: lineNumber,
                  calculationsPrevented: calculationsPrevented,
                  childEntityId: childEntityId,
                  entityName: entityName,
                  childEntityName: childEntityName,
                  costEstimateLineNumber: costEstimateLineNumber,
                  viewTarget: viewTarget,
                  consolidateSimilarMessages: consolidateSimilarMessages)
        {
            // Assigned after the base call, from the separately bound parameters.
            ExceptionMessage = exceptionMessage;
            InnerExceptionMessage = innerExceptionMessage;
        }

        /// <summary>
        /// Error is this type's default level; the static form can be read without an instance.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// Source is passed back in, so the clone keeps the source the caller chose, and its text
        /// is rebuilt from the two stored exception strings.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() => new DirectCostScheduleExceptionProjectMessage(Source, ExceptionMessage, InnerExceptionMessage, EntityId, LineNumber);
    }
}
