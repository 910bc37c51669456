/*
 * Reports, as a warning from spreading, that the project total and the sell total differ. It keeps
 * both totals and their difference as settable decimal properties. The constructor builds the
 * message text by joining six resource parts, with the even-numbered ones filled with the three
 * figures. GenerateElements returns the same six parts with the figures attached, so they can be
 * formatted apart from the text. The class derives from ProjectMessage directly, so it has no line
 * number, and its entity is the project.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public class SpreadCalcMiscloseProjectMessage : ProjectMessage
    {
        /// <summary>
        /// Unlike the readonly fields of sibling messages, these have setters, so they can change
        /// after ErrorMessage has been built.
        /// </summary>
        public decimal ProjectTotal { get; set; }
        public decimal SellTotal { get; set; }
        /// <summary>
        /// Taken as given; nothing here checks it against ProjectTotal and SellTotal.
        /// </summary>
        public decimal Difference { get; set; }

        public SpreadCalcMiscloseProjectMessage() { }

        /// <summary>
        /// Parts 1, 3 and 5 are used as they stand; parts 2, 4 and 6 are filled with projectTotal,
        /// sellTotal and difference. For example, totals of 1000 and 990 with a difference of 10
        /// put 1000, 990 and 10 into parts 2, 4 and 6 in that order. No details text is passed; the
        /// project id is given by name as the entity id.
        /// </summary>
        public SpreadCalcMiscloseProjectMessage(decimal projectTotal, decimal sellTotal, decimal difference, System.Guid projectId)
            : base(
                ProjectMessageSource.Spread,
                ProjectMessageViewAction.None,
                ProjectMessageTypeResources.SellTotalDifferenceExceedsThresholdMessagePart1 +
                ProjectMessageTypeResources.SellTotalDifferenceExceedsThresholdMessagePart2.FormatWith(projectTotal) +
                ProjectMessageTypeResources.SellTotalDifferenceExceedsThresholdMessagePart3 +
                ProjectMessageTypeResources.SellTotalDifferenceExceedsThresholdMessagePart4.FormatWith(sellTotal) +
                ProjectMessageTypeResources.SellTotalDifferenceExceedsThresholdMessagePart5 +
                ProjectMessageTypeResources.SellTotalDifferenceExceedsThresholdMessagePart6.FormatWith(difference),
                entityId: projectId
            )
        {
            // Stored after the base call, so GenerateElements and the clone can use the same
            // figures that went into the text.
            ProjectTotal = projectTotal;
            SellTotal = sellTotal;
            Difference = difference;
        }

        /// <summary>
        /// Unlike the line-numbered messages, no line number goes to the base. The three decimals
        /// are bound by name from the saved JSON.
        /// </summary>
        [JsonConstructor]
        protected SpreadCalcMiscloseProjectMessage(
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            System.Guid entityId,
            System.Guid? childEntityId,
            decimal projectTotal,
            decimal sellTotal,
            decimal difference,

            System.Collections.Generic.List<ScheduledCalculationType> calculationsPrevented,

            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            ProjectTotal = projectTotal;
            SellTotal = sellTotal;
            Difference = difference;
        }

        /// <summary>
        /// A new array is built on each call from the current property values. If a setter ran
        /// after construction, these elements can differ from the figures already baked into
        /// ErrorMessage.
        /// </summary>
        public override IEnumerable<ProjectMessageElement> GenerateElements()
        {
            return new ProjectMessageElement[]
            {
                new ProjectMessageElement
                {
                    // Order runs 1 to 6 as in the constructor's concatenation. Only parts 2, 4 and
                    // 6 set DecimalToFormatWith, so the text parts and figures alternate.
                    Order = 1,
                    MessageElement = ProjectMessageTypeResources.SellTotalDifferenceExceedsThresholdMessagePart1
                },
                new ProjectMessageElement
                {
                    Order = 2,
                    MessageElement = ProjectMessageTypeResources.SellTotalDifferenceExceedsThresholdMessagePart2,
                    DecimalToFormatWith = ProjectTotal
                },
                new ProjectMessageElement
                {
                    Order = 3,
                    MessageElement = ProjectMessageTypeResources.SellTotalDifferenceExceedsThresholdMessagePart3
                },
                new ProjectMessageElement
                {
                    Order = 4,
                    MessageElement = ProjectMessageTypeResources.SellTotalDifferenceExceedsThresholdMessagePart4,
                    DecimalToFormatWith = SellTotal
                },
                new ProjectMessageElement
                {
                    Order = 5,
                    MessageElement = ProjectMessageTypeResources.SellTotalDifferenceExceedsThresholdMessagePart5
                },
                new ProjectMessageElement
                {
                    Order = 6,
                    MessageElement = ProjectMessageTypeResources.SellTotalDifferenceExceedsThresholdMessagePart6,
                    DecimalToFormatWith = Difference
                }
            };
        }

        /// <summary>
        /// Warning level, the same as the other informational spreading messages in this group.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
        protected override ProjectMessage CloneProjectMessage()
        {
            // Rebuilds the text from the current totals, so a clone's message shows any values set
            // through the property setters.
            return new SpreadCalcMiscloseProjectMessage(ProjectTotal, SellTotal, Difference, EntityId);
        }
    }
}
