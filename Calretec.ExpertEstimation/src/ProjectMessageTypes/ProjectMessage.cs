using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes
{
    /// <summary>Represents a user-friendly message from the CalculationEngine to be displayed in the UI.</summary>
    public abstract class ProjectMessage : IGetPersisted
    {
        /// <summary>The level/severity of the message.</summary>
        private ProjectMessageLevel? _level; // stored as a Nullable so that only a non-default level is kept

        /// <summary>Gets the default level for this message.</summary>
        public abstract ProjectMessageLevel DefaultLevel { get; }

        /// <summary>Clone this ProjectMessage.</summary>
        /// <remarks>The clone will have the proper runtime class; the reference is returned as the ProjectMessage base-class.</remarks>
        /// <returns>Clone of this ProjectMessage.</returns>
        public ProjectMessage Clone()
        {
            // CloneProjectMessage builds the derived type, but Level is kept in a private field of
            // the base class, so it has to be copied here or the clone would go back to the
            // default level.
            var retVal = CloneProjectMessage();
            // Assigning Level runs the setter, which stores null again when the value equals
            // DefaultLevel, so the clone keeps only a real override.
            retVal.Level = Level;
            return retVal;
        }

        /// <summary>
        /// Clones the project message to a serializable surrogate object.
        /// </summary>
        /// <returns></returns>
        public ProjectMessageSurrogate CloneToSurrogate()
        {
            // The runtime type is recorded, not ProjectMessage, so the surrogate can rebuild the
            // concrete derived class.
            var classInfo = new SerializableType(GetType());
            // Only public properties that can be written are captured. Get-only properties such as
            // UserDefinedColumn and LineNumber are left out, and Level is included because it has
            // a setter.
            var dictionary = GetPropertyValuesByName();

            // The surrogate holds the type and property values instead of the message object, so
            // it can be serialized without knowing each derived class.
            return new ProjectMessageSurrogate(classInfo, dictionary);
        }

        // The values of all writable public instance properties, keyed by property name.
        protected virtual Dictionary<string, object> GetPropertyValuesByName()
        {
            // Reflection runs on GetType(), so properties added in derived classes are included.
            // Derived classes can override this to add or remove entries.
            return GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanWrite)
                .ToDictionaryWithCapacity(i => i.Name, i => i.GetValue(this));
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="ProjectMessage"/> class.
        /// </summary>
        protected ProjectMessage() 
        {
            // CalculationsPrevented starts as an empty list, never null, for messages built
            // through this constructor.
            CalculationsPrevented = new List<ScheduledCalculationType>();
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="ProjectMessage"/> class with the given values.
        /// </summary>
        /// <param name="source">The <see cref="ProjectMessageSource"/> that this error message is associatged with.</param>
        /// <param name="viewAction">The  <see cref="ProjectMessageViewAction"/> to perform on the UI for this message.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <param name="errorDetails">The error detail message.</param>
        /// <param name="entityId"> The id of the entity the message is associated with.</param>
        /// <param name="entityName">The name of the entity the message is associated with.</param>
        /// <param name="childEntityName">The name of the child reference of the entity the message is associated with.</param>
        /// <param name="costEstimateLineNumber">The line number within the relevant cost estimate.</param>
        /// <param name="childEntityId">The id of the child entity the message is associated with.</param>
        /// <param name="viewTarget">The <see cref="ProjectMessageSource"/> that the UI should move to when the user attempts to view this message.</param>
        /// <param name="consolidateSimilarMessages">Whether to consolidate messages with similar body messages.</param>
        protected ProjectMessage(ProjectMessageSource source, ProjectMessageViewAction viewAction,
            string errorMessage, Guid entityId, string entityName = null)
            : this(source, viewAction, errorMessage, null, entityId, entityName)
        {
        }

        /// <summary>
        /// A new message about an entity, with its details, names, line and view target.
        /// </summary>
        protected ProjectMessage(ProjectMessageSource source, ProjectMessageViewAction viewAction, 
            string errorMessage, string errorDetails, Guid entityId, string entityName = null, string childEntityName = null,
            int? costEstimateLineNumber = null, Guid? childEntityId = null, ProjectMessageSource? viewTarget = null,
            bool consolidateSimilarMessages = false)
        {
            // Level is not set here, so the message uses DefaultLevel until a caller assigns one.
            Source = source;
            ViewAction = viewAction;
            Message = errorMessage;
            Details = errorDetails;
            EntityId = entityId;
            ChildEntityId = childEntityId;
            EntityName = entityName;
            ChildEntityName = childEntityName;
            CostEstimateLineNumber = costEstimateLineNumber;
            ViewTarget = viewTarget;
            ConsolidateSimilarMessages = consolidateSimilarMessages;

            // This starts a new empty list, so messages never share a CalculationsPrevented list.
            CalculationsPrevented = new List<ScheduledCalculationType>();
        }

        /// <summary>
        /// Message constructor for serialisation
        /// </summary>
        /// <param name="level">ProjectMessageLevel - decides the level of importance the message has</param>
        /// <param name="source">ProjectMessageSource - decides what screen the message belongs to</param>
        /// <param name="viewAction">ProjectMessageViewAction - decides how the message is displayed</param>
        /// <param name="errorMessage">string - message to be sent to user</param>
        /// <param name="errorDetails">string - detailed message to be sent to user</param>
        /// <param name="entityId">Guid - Id of the entity the message relates to</param>
        /// <param name="calculationsPrevented">List of ScheduledCalculationType - List of calculations which are prevented by this message</param>
        /// <param name="childEntityId">Nullable Guid - Child Id - ex work package tab has work package and work package items</param>
        /// <param name="entityName">string - name of the entity for page heading</param>
        /// <param name="childEntityName">string - name of the child entity for page heading</param>
        /// <param name="costEstimateLineNumber">Nullable int - needed to retrieve and display ce lines</param>
        /// <param name="viewTarget">Nullable ProjectMessageSource - needed in screens which don't match the source exactly</param>
        /// <param name="consolidateSimilarMessages">is used to consolidate similar messages i.e. having identical body but different IDs</param>
        [JsonConstructor]
        protected ProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, 
            string errorMessage, string errorDetails, Guid entityId, List<ScheduledCalculationType> calculationsPrevented, Guid? childEntityId = null, 
            string entityName = null, string childEntityName = null, int? costEstimateLineNumber = null, ProjectMessageSource? viewTarget = null,
            bool consolidateSimilarMessages = false)
        {
            // Assigning through the Level setter means a deserialized level equal to the default
            // is stored as no override.
            Level = level;
            Source = source;
            ViewAction = viewAction;
            Message = errorMessage;
            Details = errorDetails;
            EntityId = entityId;
            ChildEntityId = childEntityId;
            // The list given by the caller is stored as it is, not copied, so it may be null, and
            // later changes to it are seen by this message.
            CalculationsPrevented = calculationsPrevented;
            EntityName = entityName;
            ChildEntityName = childEntityName;
            CostEstimateLineNumber = costEstimateLineNumber;
            ViewTarget = viewTarget;
            ConsolidateSimilarMessages = consolidateSimilarMessages;
        }

        /// <summary>
        /// Constructs new ProjectMessageElements to display to the user
        /// </summary>
        /// <returns>List of ProjectMessageElement which contain the string to display with its ordering</returns>
        public virtual IEnumerable<ProjectMessageElement> GenerateElements()
        {
            // The base message has a single element at Order 1 with no decimal. Derived messages
            // can override this to split the text into ordered parts.
            return new List<ProjectMessageElement>
            {
                new ProjectMessageElement
                {
                    Order = 1,
                    MessageElement = Message
                }
            };
        }

        /// <summary>When overridden in a derived class, returns a new deep instance of that class with identical values.</summary>
        /// <returns>New clone instance of the ProjectMessage derived class.</returns>
        protected abstract ProjectMessage CloneProjectMessage();

        /// <summary>
        /// Gets or sets the message details.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the details of the message.
        /// </summary>
        public string Details { get; set; }

        /// <summary>
        /// Gets or sets the unique identifier for the entity that the message relates to.
        /// </summary>
        public Guid EntityId { get; set; }

        /// <summary>
        /// Gets or sets the unique identifier for the child entity that the message relates to.
        /// </summary>
        public Guid? ChildEntityId { get; set; }

        /// <summary>
        /// Gets or sets the name of the entity that the message relates to.
        /// </summary>
        public string EntityName { get; set; }

        /// <summary>
        /// Gets or sets the name of the child entity that the message relates to.
        /// </summary>
        public string ChildEntityName { get; set; }

        /// <summary>
        /// Gets or sets the cost estimate line number that the message relates to.
        /// </summary>
        public int? CostEstimateLineNumber { get; set; }

        /// <summary>
        /// Gets or sets the origination of the message i.e. the calculation it came from.
        /// </summary>
        public ProjectMessageSource Source { get; set; }

        /// <summary>
        /// Gets or sets the message level.   The default level is returned when no override has been set.
        /// </summary>
        public ProjectMessageLevel Level
        {
            // If no override has been stored, the derived class's DefaultLevel is used, so
            // changing a class's default affects every message that has no override.
            get => _level ?? DefaultLevel;
            // Setting the default value clears the override; for example, setting Error on a
            // message whose default is Error stores null.
            set => _level = value == DefaultLevel ? null : new ProjectMessageLevel?(value);
        }

        /// <summary>
        /// Gets or sets a <see cref="ScheduledCalculationType"/> value of affected calculations if the message is not fixed.
        /// </summary>
        public List<ScheduledCalculationType> CalculationsPrevented { get; set; }

        /// <summary>
        /// Gets or sets <see cref="ProjectMessageSource"/> to decide what screen the message should refer to.
        /// </summary>
        public ProjectMessageSource? ViewTarget { get; set; }

        /// <summary>
        /// Gets or sets a <see cref="ProjectMessageViewAction"/> to decide how the message should be displayed.
        /// </summary>
        public ProjectMessageViewAction ViewAction { get; set; }

        /// <summary>
        /// Whether to consolidate messages with similar body messages.
        /// </summary>
        public bool ConsolidateSimilarMessages { get; set; }
    }

    /// <summary>
    /// Lists out the collated Elements to be displayed
    /// </summary>
    public class ProjectMessageElement
    {
        /// <summary>
        /// The ordinal position of the string when assembling together the string to display to the user 
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// The line of the messages body to be displayed 
        /// </summary>
        public string MessageElement { get; set; }

        /// <summary>
        /// The decimal to display in the message - to be formatted
        /// </summary>
        public decimal? DecimalToFormatWith { get; set; }
    }
}
