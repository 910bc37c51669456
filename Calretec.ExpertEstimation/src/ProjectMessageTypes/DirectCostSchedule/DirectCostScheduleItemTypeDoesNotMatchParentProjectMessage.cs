/*
 * Flags a direct cost schedule line whose item type does not fit its parent's type. The public
 * constructor formats the line number and the description text of both types into the message, and
 * passes the line number both as a number and as the entity name text. The default level is
 * DoNotRaise, and cloning rebuilds from the two types, line number and entity id.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.DirectCostSchedule
{
    [ProjectMessageHeader(ProjectMessageHeading.DirectCostSchedule)]
    public class DirectCostScheduleItemTypeDoesNotMatchParentProjectMessage : DirectCostScheduleProjectMessageWithLineNumber
    {
        /// <summary>
        /// Public mutable fields, set by both constructors and read back by the clone.
        /// </summary>
        public CostScheduleItemType Type;
        public CostScheduleItemType ParentType;

        public DirectCostScheduleItemTypeDoesNotMatchParentProjectMessage()
        {
            // serialization only
        }

        public DirectCostScheduleItemTypeDoesNotMatchParentProjectMessage(CostScheduleItemType type, CostScheduleItemType parentType, int? lineNumber, Guid entityId) : base(ProjectMessageSource.DirectCostSchedule, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.DirectCostScheduleItemTypeDoesNotMatchParentFormattedMessage.FormatWith(lineNumber, type.ToDescription(), parentType.ToDescription()), string.Empty, entityId, lineNumber, lineNumber.ToString())
        {
            Type = type;
            ParentType = parentType;
            // LineNumber is also passed to the base here; this assignment writes it again after
            // the base constructor has run.
            LineNumber = lineNumber;
        }

        /// <summary>
        /// Binds type and parentType by name from JSON; lineNumber goes only to the base, unlike
        /// the public constructor.
        /// </summary>
        [JsonConstructor]
        protected DirectCostScheduleItemTypeDoesNotMatchParentProjectMessage(
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            CostScheduleItemType type,
            CostScheduleItemType parentType,
            int? lineNumber,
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
            lineNumber,
            calculationsPrevented,
            childEntityId,
            entityName,
            childEntityName,
            costEstimateLineNumber,
            viewTarget,
            consolidateSimilarMessages
        )
        {
            Type = type;
            ParentType = parentType;
        }

        /// <summary>
        /// DoNotRaise is the default returned by DefaultLevel.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.DoNotRaise;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage() => new DirectCostScheduleItemTypeDoesNotMatchParentProjectMessage(Type, ParentType, LineNumber, EntityId);
    }
}
