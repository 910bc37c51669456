using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    /// <summary>
    /// The SpreadEffectiveMarkupLowerThresholdProjectMessage class. Provides the effective lower expected spread threshold project message type.
    /// </summary>
    public class SpreadEffectiveMarkupLowerThresholdProjectMessage : SpreadEffectiveMarkupThresholdProjectMessage
    {
        #region Constructors

        /// <summary>
        /// Parameterless constructor, left empty.
        /// </summary>
        public SpreadEffectiveMarkupLowerThresholdProjectMessage()
        {

        }

        /// <summary>
        ///  constructor
        /// </summary>
        /// <param name="threshold"></param>
        /// <param name="markup"></param>
        /// <param name="entityId"></param>
        /// <param name="lineNumber"></param>
        public SpreadEffectiveMarkupLowerThresholdProjectMessage(decimal threshold, decimal markup, Guid entityId, int? lineNumber, Guid projectId, int roundTo) : base(threshold, markup, entityId, lineNumber, ProjectMessageTypeResources.SpreadEffectiveMarkupLowerThresholdFormattedMessage.FormatWith(lineNumber, $"{Math.Round(((threshold - markup) * 100), roundTo)}%"), projectId, roundTo)
        {
        }

        #endregion
        #region Message Logging

        /// <summary>
        /// The Default message level for the message.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Warning;

        /// <summary>
        /// Gets the Default message level for the current instance.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
        #endregion

       
        /// <summary>
        /// The copy recomputes the formatted text from Threshold and Markup. If either property was
        /// changed after construction, the copy's message differs from the original's.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage()
        {
            // _projectId and _roundTo are passed through so the copy rounds the percentage the
            // same way.
            return new SpreadEffectiveMarkupLowerThresholdProjectMessage(Threshold, Markup, EntityId, LineNumber, _projectId, _roundTo);
        }
    }
}
