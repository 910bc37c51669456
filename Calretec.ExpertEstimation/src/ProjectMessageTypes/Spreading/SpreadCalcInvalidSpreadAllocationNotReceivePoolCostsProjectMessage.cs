/*
 * Describes the spreading error for an allocation type that cannot receive pool costs. It keeps
 * the allocation type name beside the line-numbered base data. A saved message is restored through
 * the protected JSON constructor. CloneProjectMessage copies a message by handing the line number,
 * allocation type name and entity id to a three-argument constructor of the class.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public partial class SpreadCalcInvalidSpreadAllocationNotReceivePoolCostsProjectMessage : ProjectMessageWithLineNumber
    {
        /// <summary>
        /// Assigned only in a constructor; null on an instance made through the parameterless
        /// constructor.
        /// </summary>
        public readonly string AllocationTypeName;

        public SpreadCalcInvalidSpreadAllocationNotReceivePoolCostsProjectMessage() { }

        /// <summary>
        /// The line number is nullable here, as in the base, so a saved message with a null line
        /// number binds to this parameter.
        /// </summary>
        [JsonConstructor]
        protected SpreadCalcInvalidSpreadAllocationNotReceivePoolCostsProjectMessage(
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            System.Guid entityId,
            System.Guid? childEntityId,
            int? lineNumber,
            string allocationTypeName,

            System.Collections.Generic.List<ScheduledCalculationType> calculationsPrevented,

            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId, lineNumber, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            // Bound by name from the allocationTypeName JSON property; every other value goes to
            // the base unchanged.
            AllocationTypeName = allocationTypeName;
        }

        /// <summary>
        /// Error level, where several sibling spreading messages default to Warning.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
        protected override ProjectMessage CloneProjectMessage()
        {
            // The argument order is line number, then allocation type name, then entity id; keep
            // it in step with the constructor it calls.
            return new SpreadCalcInvalidSpreadAllocationNotReceivePoolCostsProjectMessage(LineNumber, AllocationTypeName, EntityId);
        }
    }
}
