/*
 * Describes a spreading message about a spread allocation from overhead child items, with the
 * allocation type kept beside the line-numbered base data. A saved message is restored through the
 * protected JSON constructor. CloneProjectMessage copies a message by passing the allocation type,
 * line number and entity id to a three-argument constructor of the class.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public partial class SpreadCalcSpreadAllocFromOverheadChildItemsProjectMessage : ProjectMessageWithLineNumber
    {
        /// <summary>
        /// Assigned only in a constructor; null on an instance made through the parameterless
        /// constructor.
        /// </summary>
        public readonly string AllocationType;

        public SpreadCalcSpreadAllocFromOverheadChildItemsProjectMessage() { }

        /// <summary>
        /// allocationType is bound by name from the saved JSON; all other values, including the
        /// nullable line number, go straight to the base.
        /// </summary>
        [JsonConstructor]
        protected SpreadCalcSpreadAllocFromOverheadChildItemsProjectMessage(
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            System.Guid entityId,
            System.Guid? childEntityId,
            string allocationType,
            int? lineNumber,

            System.Collections.Generic.List<ScheduledCalculationType> calculationsPrevented,

            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId, lineNumber, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            AllocationType = allocationType;
        }

        /// <summary>
        /// Warning level; DefaultLevel returns the same value.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
        protected override ProjectMessage CloneProjectMessage()
        {
            // The allocation type comes first here, unlike the sibling messages whose clone starts
            // with the line number.
            return new SpreadCalcSpreadAllocFromOverheadChildItemsProjectMessage(AllocationType, LineNumber, EntityId);
        }
    }
}
