/*
 * Spreading warning that an item carries an invalid specific extra margin, tied to the item's
 * line. The public constructor fixes the source to Spread and the view action to None, formats the
 * message text from a resource with the line number, and uses the shared specific-margin resource
 * as details. Saved messages return through the JSON constructor, and a clone is built anew from
 * the line number and entity id.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public class InvalidSpecificExtraMarginProjectMessage : ProjectMessageWithLineNumber
    {
        public InvalidSpecificExtraMarginProjectMessage() { }

        public InvalidSpecificExtraMarginProjectMessage(int? lineNumber,
            Guid itemId) : base(
            ProjectMessageSource.Spread,
            ProjectMessageViewAction.None,
            ProjectMessageTypeResources.InvalidSpecificExtraMarginFormattedMessage.FormatWith(lineNumber),
            ProjectMessageTypeResources.InvalidSpecificMargin,
            itemId,
            lineNumber)
        {
        }

        /// <summary>
        /// lineNumber is nullable, so a saved message without a line number is still rebuilt.
        /// </summary>
        [JsonConstructor]
        protected InvalidSpecificExtraMarginProjectMessage(ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            Guid? childEntityId,
            int? lineNumber,
            List<ScheduledCalculationType> calculationsPrevented,
            string entityName,
            string childEntityName,
            int? costEstimateLineNumber,
            ProjectMessageSource? viewTarget,
            bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId, lineNumber, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
        }

        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;

        protected override ProjectMessage CloneProjectMessage()
        {
            // Going through the public constructor regenerates the text from LineNumber rather
            // than copying the stored message, and the saved level is not passed.
            return new InvalidSpecificExtraMarginProjectMessage(LineNumber, EntityId);
        }
    }
}
