/*
 * Info-level to-do list message reporting how many items are incomplete but not overdue for a
 * project, with a filter view action. The public constructor builds the text from a resource,
 * choosing singular or plural words from the count. The JSON constructor restores a saved message.
 * Cloning rebuilds from the count and entity id, so the text is recomputed.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ToDoList
{
    [ProjectMessageHeader(ProjectMessageHeading.ToDoList)]
    public class ToDoListIncompleteNotOverdueItemsProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Read back by the clone to regenerate the text.
        /// </summary>
        public readonly int IncompleteNotOverdueItems;

        public ToDoListIncompleteNotOverdueItemsProjectMessage() { }

        /// <summary>
        /// The format arguments are the count, a verb and a suffix: 3 gives (3, "are", "s") and 1
        /// gives (1, "is", ""); projectId becomes EntityId.
        /// </summary>
        public ToDoListIncompleteNotOverdueItemsProjectMessage(int incompleteNotOverdueItems,
                                                                   Guid projectId) : base(
            ProjectMessageSource.TodoList,
            ProjectMessageViewAction.Filter,
            ProjectMessageTypeResources.ToDoListIncompleteNotOverdueItems.FormatWith(incompleteNotOverdueItems, incompleteNotOverdueItems > 1 ? "are" : "is", incompleteNotOverdueItems > 1 ? "s" : ""),
            null,
            projectId)
        {
            IncompleteNotOverdueItems = incompleteNotOverdueItems;
        }

        [JsonConstructor]
        protected ToDoListIncompleteNotOverdueItemsProjectMessage(ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            int incompleteNotOverdueItems,
            List<ScheduledCalculationType> calculationsPrevented,
            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages) :
            base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            IncompleteNotOverdueItems = incompleteNotOverdueItems;
        }

        /// <summary>
        /// Info, while the overdue counterpart defaults to Warning.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Info;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // The count and project id are the only values carried over.
            return new ToDoListIncompleteNotOverdueItemsProjectMessage(IncompleteNotOverdueItems, EntityId);
        }
    }
}
