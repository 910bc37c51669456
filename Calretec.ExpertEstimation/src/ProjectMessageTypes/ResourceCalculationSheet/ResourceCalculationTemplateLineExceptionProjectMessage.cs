using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ResourceCalculationSheet
{
    /// <summary>
    /// Records an exception raised while evaluating one line of a resource calculation template.
    /// The line is highlighted in the resource templates view.
    /// </summary>
    [ProjectMessageHeader(ProjectMessageHeading.ResourceCalculationSheet)]
    public class ResourceCalculationTemplateLineExceptionProjectMessage : ProjectMessage
    {

        #region public fields

        /// <summary>
        /// The exception itself is kept so that cloning can rebuild the formatted message and
        /// details from it.
        /// </summary>
        public readonly Exception Exception;
        /// <summary>
        /// The template line number is passed to the base where an int line number is expected. The
        /// JSON constructor restores it from that line number.
        /// </summary>
        public readonly int CalculationTemplateLineNumber;

        #endregion

        #region Constructors
        /// <summary>
        /// Parameterless constructor. Exception stays null, so cloning such an instance makes the
        /// cloning constructor dereference null.
        /// </summary>
        public ResourceCalculationTemplateLineExceptionProjectMessage()
        {

        }

        /// <summary>
        /// Dereferences exception for both the message and the details, so a null exception throws
        /// here. The message is the formatted exception; the details hold the innermost exception's
        /// message.
        /// </summary>
        public ResourceCalculationTemplateLineExceptionProjectMessage(Exception exception, Guid entityId, string entityName, int calculationTemplateLineNumber, Guid? childId) : base(ProjectMessageSource.ResourceTemplates, ProjectMessageViewAction.Highlight, exception.Format(), exception.InnermostExceptionMessage(), entityId, entityName, null, calculationTemplateLineNumber, childId)
        {
            Exception = exception;
            CalculationTemplateLineNumber = calculationTemplateLineNumber;
        }

        /// <summary>
        /// Restores the exception directly. CalculationTemplateLineNumber is restored from the
        /// line number passed to the base.
        /// </summary>
        [JsonConstructor]
        protected ResourceCalculationTemplateLineExceptionProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails, Guid entityId, Guid? childEntityId, Exception exception, List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget, bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            Exception = exception;
            CalculationTemplateLineNumber = costEstimateLineNumber ?? 0;
        }

        #endregion

        #region Settings

        /// <summary>
        /// The default ProjectMessageLevel for the ResourceCalculationTemplateLineExceptionMessage. (Error).
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;

        /// <summary>
        /// Gets the default ProjectMessageLevel for the this instance of message.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;


        #endregion

        /// <summary>
        /// Recomputes the message from the stored exception. A null Exception, as after the
        /// parameterless constructor, throws here.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage()
        {
            // Level, calculations prevented and view target are not passed, so the copy uses only
            // what the main constructor derives.
            return new ResourceCalculationTemplateLineExceptionProjectMessage(Exception, EntityId, EntityName, CalculationTemplateLineNumber, ChildEntityId);
        }
    }
}
