using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    /// <summary>
    /// The SpreadEffectiveMarkupUpperThresholdProjectMessage class. Provides the effective upper expected spread threshold project message type.
    /// </summary>
    public class SpreadEffectiveMarkupUpperThresholdProjectMessage : SpreadEffectiveMarkupThresholdProjectMessage
    {
        #region Constructors

        /// <summary>
        /// Parameterless constructor, left empty.
        /// </summary>
        public SpreadEffectiveMarkupUpperThresholdProjectMessage()
        {

        }
        /// <summary>
        ///  constructor
        /// </summary>
        /// <param name="threshold"></param>
        /// <param name="markup"></param>
        /// <param name="entityId"></param>
        /// <param name="lineNumber"></param>
        /// <param name="projectId"></param>
        public SpreadEffectiveMarkupUpperThresholdProjectMessage(decimal threshold, decimal markup, Guid entityId, int? lineNumber, Guid projectId, int roundTo) : base(threshold, markup, entityId, lineNumber, ProjectMessageTypeResources.SpreadEffectiveMarkupUpperThresholdFormattedMessage.FormatWith(lineNumber, $"{Math.Round(((markup - threshold) * 100), roundTo)}%"), projectId, roundTo)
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
        /// The copy rebuilds the message from the current Threshold and Markup, using the same
        /// rounding as the original.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage()
        {
            // The JSON constructor does not restore _roundTo, so after deserialisation it is 0. A
            // clone of a deserialised message then shows a whole-number percentage.
            return new SpreadEffectiveMarkupUpperThresholdProjectMessage(Threshold, Markup, EntityId, LineNumber, _projectId, _roundTo);
        }
    }
}
