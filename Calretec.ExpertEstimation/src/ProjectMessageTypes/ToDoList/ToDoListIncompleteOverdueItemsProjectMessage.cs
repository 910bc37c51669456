/*
 * Warning-level to-do list message reporting how many items are incomplete and overdue, with a
 * filter view action. The count is stored in a readonly field and also shapes the message text,
 * which the public constructor formats from a resource with matching singular or plural words. The
 * JSON constructor restores saved messages with their level and prevented calculations. Cloning
 * passes the count and entity id to the public constructor, so the text is formatted again.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ToDoList
{
    [ProjectMessageHeader(ProjectMessageHeading.ToDoList)]
    public class ToDoListIncompleteOverdueItemsProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Readonly; zero after the parameterless constructor.
        /// </summary>
        public readonly int IncompleteOverdueItems;

        public ToDoListIncompleteOverdueItemsProjectMessage() { }

        /// <summary>
        /// Same wording rule as the not-overdue message: for 2 the arguments are (2, "are", "s"),
        /// for 1 they are (1, "is", ""). The id is stored as EntityId and the details are null.
        /// </summary>
        public ToDoListIncompleteOverdueItemsProjectMessage(int incompleteOverdueItems,
                                                           Guid itemId) : base(
            ProjectMessageSource.TodoList,
            ProjectMessageViewAction.Filter,
            ProjectMessageTypeResources.ToDoListIncompleteOverdueItems.FormatWith(incompleteOverdueItems, incompleteOverdueItems > 1 ? "are" : "is", incompleteOverdueItems > 1 ? "s" : ""),
            null,
            itemId)
        {
            IncompleteOverdueItems = incompleteOverdueItems;
        }

        /// <summary>
        /// Parameters are matched by name to saved JSON properties; incompleteOverdueItems restores
        /// the count without re-formatting the stored text.
        /// </summary>
        [JsonConstructor]
        protected ToDoListIncompleteOverdueItemsProjectMessage(ProjectMessageLevel level,
                                                              ProjectMessageSource source,
                                                              ProjectMessageViewAction viewAction,
                                                              string errorMessage,
                                                              string errorDetails,
                                                              Guid entityId,
                                                              Guid? childEntityId,
                                                              int incompleteOverdueItems,
                                                              List<ScheduledCalculationType> calculationsPrevented,
                                                              string entityName,
                                                              string childEntityName,
                                                              int? costEstimateLineNumber,
                                                              ProjectMessageSource? viewTarget,
                                                              bool consolidateSimilarMessages) :
            base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            IncompleteOverdueItems = incompleteOverdueItems;
        }

        /// <summary>
        /// Warning rather than the Info used for items that are not yet overdue.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            return new ToDoListIncompleteOverdueItemsProjectMessage(IncompleteOverdueItems, EntityId);
        }
    }
}
