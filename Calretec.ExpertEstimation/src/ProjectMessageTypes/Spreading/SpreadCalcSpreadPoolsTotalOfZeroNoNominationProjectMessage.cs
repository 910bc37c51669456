using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    /// <summary>
    /// The SpreadCalcSpreadPoolsTotalOfZeroNoNominationProjectMessage class. Provides the spread pools total of zero project message type.
    /// </summary>
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public partial class SpreadCalcSpreadPoolsTotalOfZeroNoNominationProjectMessage : ProjectMessageWithLineNumber
    {
        /// <summary>
        /// Name of the item whose spread pools total zero. It is set only by the JSON constructor,
        /// so an instance built with the parameterless constructor leaves it null.
        /// </summary>
        public readonly string ItemName;

        /// <summary>
        /// Initializes a new instance of the SpreadCalcSpreadPoolsTotalOfZeroNoNominationProjectMessage class.
        /// </summary>
        public SpreadCalcSpreadPoolsTotalOfZeroNoNominationProjectMessage()
        {

        }

        /// <summary>
        /// Initializes a new instance of the SpreadCalcSpreadPoolsTotalOfZeroNoNominationProjectMessage class.
        /// </summary>
        /// <param name="level">The ProjectMessageLevel of this message.</param>
        /// <param name="source">The ProjectMessageSource of this message.</param>
        /// <param name="viewAction">The ProjectMessageViewAction for this message.</param>
        /// <param name="errorMessage">The message associated with the message.</param>
        /// <param name="errorDetails">The details associated with the message.</param>
        /// <param name="entityId">The id of the entity calling this message.</param>
        /// <param name="childEntityId">The id of the entity the calling entity must traverse to find the error.</param>
        /// <param name="lineNumber">The line number of the error.</param>
        /// <param name="itemName">The name of the item in breach.</param>
        /// <param name="calculationsPrevented">Identifies the calculations that will be prevented by this message.</param>
        /// <param name="entityName">An informative name for the entity generating the message</param>
        /// <param name="childEntityName">An informative name for the child entity associated with the message.</param>
        /// <param name="costEstimateLineNumber">The line number of the related CostEstimateLine.</param>
        /// <param name="viewTarget">The target of a view request</param>
        /// <param name="consolidateSimilarMessages">Indicates that this message should be consolidated within the UI</param>
        [JsonConstructor]
        protected SpreadCalcSpreadPoolsTotalOfZeroNoNominationProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails, Guid entityId, Guid? childEntityId, int? lineNumber, string itemName, List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget, bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId, lineNumber, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            // ItemName is a readonly field, so it can only be assigned here or in an initializer.
            // A deserialised message keeps the name it was saved with.
            ItemName = itemName;
        }

        /// <summary>
        /// The Default messge level for the message (Warning).
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        /// <summary>
        /// Gets the Default message level for the current instance.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;


        /// <summary>
        /// Builds the copy from the line number, item name and entity id alone. Level, details,
        /// calculations prevented, names and view target are not passed, so the copy only has what
        /// that constructor derives from those three values.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage()
        {
            // This calls a three-argument constructor declared in the other part of this partial
            // class. The argument order is line number, item name, then entity id.
            return new SpreadCalcSpreadPoolsTotalOfZeroNoNominationProjectMessage(LineNumber, ItemName, EntityId);
        }
    }
}
