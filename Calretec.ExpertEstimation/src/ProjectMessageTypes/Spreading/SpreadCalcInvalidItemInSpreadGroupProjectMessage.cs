/*
 * Spreading warning that an item on a given line is invalid within a named spread group. Only a
 * public constructor is declared here, and it highlights the line and leaves the details null.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public class SpreadCalcInvalidItemInSpreadGroupProjectMessage : ProjectMessageWithLineNumber
    {
        /// <summary>
        /// Marked for Json.NET so the group name is written with the message.
        /// </summary>
        [JsonProperty]
        public readonly string SpreadGroupName;

        public SpreadCalcInvalidItemInSpreadGroupProjectMessage() { }

        /// <summary>
        /// The format receives the line number first and the group name second.
        /// </summary>
        public SpreadCalcInvalidItemInSpreadGroupProjectMessage(string spreadGroupName,
            int? lineNumber,
            Guid itemId) : base(
            ProjectMessageSource.Spread,
            ProjectMessageViewAction.Highlight,
            ProjectMessageTypeResources.InvalidItemInSpreadGroupFormattedMessage.FormatWith(lineNumber, spreadGroupName),
            null,
            itemId,
            lineNumber)
        {
            SpreadGroupName = spreadGroupName;
        }

        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // The clone regenerates the text from the group name and line number.
            return new SpreadCalcInvalidItemInSpreadGroupProjectMessage(SpreadGroupName, LineNumber, EntityId);
        }
    }
}
