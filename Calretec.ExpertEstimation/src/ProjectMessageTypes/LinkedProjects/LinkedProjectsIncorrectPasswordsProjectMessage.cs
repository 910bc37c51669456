/*
 * Warns about linked projects with incorrect passwords. It carries no data of its own beyond the
 * base message fields. Only the JSON constructor appears here, and it passes every base field
 * through by name. The clone is created with the parameterless constructor, so none of this
 * instance's values reach it.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.LinkedProjects
{
    [ProjectMessageHeader(ProjectMessageHeading.LinkedProjects)]
    public partial class LinkedProjectsIncorrectPasswordsProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Json.NET uses this constructor when restoring the message and binds each parameter to
        /// the stored property of the same name. There is no line number parameter, because the
        /// class derives from ProjectMessage directly.
        /// </summary>
        [JsonConstructor]
        protected LinkedProjectsIncorrectPasswordsProjectMessage(
                                                ProjectMessageLevel level,
                                                ProjectMessageSource source,
                                                ProjectMessageViewAction viewAction,
                                                string errorMessage,
                                                string errorDetails,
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
                  calculationsPrevented: calculationsPrevented,
                  childEntityId: childEntityId,
                  entityName: entityName,
                  childEntityName: childEntityName,
                  costEstimateLineNumber: costEstimateLineNumber,
                  viewTarget: viewTarget,
                  consolidateSimilarMessages: consolidateSimilarMessages)
        { }

        /// <summary>
        /// Warning is the default level for this type.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
        /// <summary>
        /// Returns the static value.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        /// <summary>
        /// Passes nothing in, so the clone gets only what the parameterless constructor sets, not
        /// this instance's text or ids.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new LinkedProjectsIncorrectPasswordsProjectMessage();
    }
}
