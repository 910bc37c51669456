/*
 * Builds the warning raised during spreading when an item in a spread group has an invalid
 * specific margin. It carries the line name and spread group name on top of the line-numbered base
 * message. The public constructor formats the display text from resource templates and stores the
 * spread group as the entity. The JSON constructor restores a saved message, and
 * CloneProjectMessage makes a fresh copy by going back through the public constructor.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public class SpreadCalcInvalidSpecificMarginForItemInSpreadGroupProjectMessage : ProjectMessageWithLineNumber
    {
        /// <summary>
        /// Set only by a constructor; stays null on an instance made through the parameterless
        /// constructor.
        /// </summary>
        public readonly string LineName;
        public readonly string SpreadGroupName;

        public SpreadCalcInvalidSpecificMarginForItemInSpreadGroupProjectMessage() { }

        /// <summary>
        /// The spread group id fills the entity id slot, which is why the clone can pass EntityId
        /// back as spreadGroupId. lineName goes both to the base and into LineName.
        /// </summary>
        public SpreadCalcInvalidSpecificMarginForItemInSpreadGroupProjectMessage(int? lineNumber, string lineName,
            string spreadGroupName, System.Guid spreadGroupId)
            : base(
                ProjectMessageSource.Spread,
                ProjectMessageViewAction.None,
                ProjectMessageTypeResources.SpreadCalcInvalidSpecificMarginForItemInSpreadGroupFormatted.FormatWith(lineName, spreadGroupName),
                ProjectMessageTypeResources.InvalidSpecificMargin,
                spreadGroupId,
                lineNumber,
                lineName)
        {
            // Kept on the instance so CloneProjectMessage can feed the same names back into the
            // formatter.
            LineName = lineName;
            SpreadGroupName = spreadGroupName;
        }

        /// <summary>
        /// Newtonsoft.Json binds each parameter to the saved JSON property of the same name, so
        /// renaming a parameter or its field stops that value from being restored.
        /// </summary>
        [JsonConstructor]
        protected SpreadCalcInvalidSpecificMarginForItemInSpreadGroupProjectMessage(
            ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            System.Guid entityId,
            System.Guid? childEntityId,
            string lineName,
            int? lineNumber,
            string spreadGroupName,

            System.Collections.Generic.List<ScheduledCalculationType> calculationsPrevented,

            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId,
            lineNumber, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            LineName = lineName;
            SpreadGroupName = spreadGroupName;
        }

        /// <summary>
        /// Static so the level can be read without an instance; DefaultLevel returns it, so the two
        /// never differ.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
        protected override ProjectMessage CloneProjectMessage()
        {
            // Only line number, both names and entity id are passed, so the text is formatted
            // again from the resource templates rather than copied.
            return new SpreadCalcInvalidSpecificMarginForItemInSpreadGroupProjectMessage(LineNumber, LineName, SpreadGroupName, EntityId);
        }
    }
}
