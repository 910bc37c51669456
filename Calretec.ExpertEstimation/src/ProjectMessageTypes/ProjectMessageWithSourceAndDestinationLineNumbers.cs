/*
 * Abstract base for project messages that point at two lines at once, a source and a destination,
 * each located by an optional line number and an optional item id. New messages come through the
 * defaulted constructor, which passes no message level to ProjectMessage. Saved messages come back
 * through the JSON constructor, which restores the stored level and the list of prevented
 * calculations. Both paths run the base constructor first and then store the same four location
 * values, so a subclass only adds its own fields.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes
{
    public abstract class ProjectMessageWithSourceAndDestinationLineNumbers : ProjectMessage
    {
        /// <summary>
        /// Null means no line is known on that side; the public setters let code outside the
        /// constructors change these later.
        /// </summary>
        public int? SourceLineNumber { get; set; }
        public int? DestinationLineNumber { get; set; }

        // for items, use the item's id
        // for other collections, use the collection item's Guid
        public Guid? SourceItemId { get; set; }

        public Guid? DestinationItemId { get; set; }

        /// <summary>
        /// Leaves all four location values null.
        /// </summary>
        protected ProjectMessageWithSourceAndDestinationLineNumbers() : base()
        {
        }

        /// <summary>
        /// Every location argument defaults to null, so a caller can supply just a source line,
        /// just item ids, or any mix; unlike the JSON path, no level is handed to the base here.
        /// </summary>
        protected ProjectMessageWithSourceAndDestinationLineNumbers(ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId, 
            int? sourceLineNumber = null, 
            int? destinationLineNumber = null, 
            Guid? sourceItemId = null,
            Guid? destinationItemId = null,
            string entityName = null, 
            string childEntityName = null,
            int? costEstimateLineNumber = null,
            Guid? childEntityId = null, 
            ProjectMessageSource? viewTarget = null,
            bool consolidateSimilarMessages = false) : base(source, viewAction, errorMessage, errorDetails, entityId, entityName, childEntityName, costEstimateLineNumber, childEntityId, viewTarget, consolidateSimilarMessages)
        {
            SourceLineNumber = sourceLineNumber;
            DestinationLineNumber = destinationLineNumber;
            SourceItemId = sourceItemId;
            DestinationItemId = destinationItemId;
        }
        
        /// <summary>
        /// Json.NET picks this constructor by the attribute and matches its parameters to saved
        /// property names by name. The location values have no defaults here but stay nullable, so
        /// a message saved without them is rebuilt with nulls.
        /// </summary>
        [JsonConstructor]
        protected ProjectMessageWithSourceAndDestinationLineNumbers(ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            int? sourceLineNumber,
            int? destinationLineNumber,
            Guid? sourceItemId,
            Guid? destinationItemId,
            List<ScheduledCalculationType> calculationsPrevented,
            Guid? childEntityId = null,
            string entityName = null,
            string childEntityName = null,
            int? costEstimateLineNumber = null,
            ProjectMessageSource? viewTarget = null,
            bool consolidateSimilarMessages = false) : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            SourceLineNumber = sourceLineNumber;
            DestinationLineNumber = destinationLineNumber;
            SourceItemId = sourceItemId;
            DestinationItemId = destinationItemId;
        }
    }
}
