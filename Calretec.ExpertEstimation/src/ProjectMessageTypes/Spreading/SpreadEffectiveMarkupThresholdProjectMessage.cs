using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.Spreading
{
    /// <summary>
    /// The SpreadEffectiveMarkupThresholdProjectMessage class. Provides the expected effective spread threshold project message type.
    /// </summary>
    [ProjectMessageHeader(ProjectMessageHeading.Spreading)]
    public abstract class SpreadEffectiveMarkupThresholdProjectMessage : ProjectMessageWithLineNumber
    {
        #region protected fields

        /// <summary>
        /// Kept only so that subclass clones can pass the project id back into their constructors.
        /// </summary>
        protected Guid _projectId;
        /// <summary>
        /// Number of decimal places used when subclasses format the markup gap as a percentage.
        /// </summary>
        protected int _roundTo;
        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor, left empty. Threshold, Markup and both fields keep their
        /// defaults.
        /// </summary>
        public SpreadEffectiveMarkupThresholdProjectMessage()
        {

        }

        /// <summary>
        ///  constructor
        /// </summary>
        /// <param name="threshold"></param>
        /// <param name="markup"></param>
        /// <param name="entityId"></param>
        /// <param name="lineNumber"></param>
        /// <param name="message"></param>
        /// <param name="projectId"></param>
        protected SpreadEffectiveMarkupThresholdProjectMessage(decimal threshold, decimal markup, Guid entityId, int? lineNumber, string message, Guid projectId, int roundTo) : base(ProjectMessageSource.Spread, ProjectMessageViewAction.Highlight, message, entityId: entityId)
        {
            // The message text has already been formatted by the subclass before this body runs.
            // These assignments only keep the inputs so the message can be recreated by cloning.
            _roundTo = roundTo;
            _projectId = projectId;
            // LineNumber is assigned here even though the base call does not receive it. Without
            // this, the line number would be lost.
            LineNumber = lineNumber;
            EntityId = entityId;
            Threshold = threshold;
            Markup = markup;
        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the SpreadEffectiveMarkupThresholdProjectMessage class.
        /// </summary>
        /// <param name="level">The ProjectMessageLevel of this message.</param>
        /// <param name="source">The ProjectMessageSource of this message.</param>
        /// <param name="viewAction">The ProjectMessageViewAction for this message.</param>
        /// <param name="errorMessage">The message associated with the message.</param>
        /// <param name="errorDetails">The details associated with the message.</param>
        /// <param name="entityId">The id of the entity calling this message.</param>
        /// <param name="childEntityId">The id of the entity the calling entity must traverse to find the error.</param>
        /// <param name="lineNumber">The line number of the error.</param>
        /// <param name="threshold">The expected spread threshold.</param>
        /// <param name="markup">The effective markup.</param>
        /// <param name="calculationsPrevented">Identifies the calculations that will be prevented by this message.</param>
        /// <param name="entityName">An informative name for the entity generating the message</param>
        /// <param name="childEntityName">An informative name for the child entity associated with the message.</param>
        /// <param name="costEstimateLineNumber">The line number of the related CostEstimateLine.</param>
        /// <param name="projectId"></param>
        /// <param name="viewTarget">The target for a view request</param>
        /// <param name="consolidateSimilarMessages">Indicates that this message should be consolidated within the UI</param>
        [JsonConstructor]
        protected SpreadEffectiveMarkupThresholdProjectMessage(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails, Guid entityId, Guid? childEntityId, int lineNumber, decimal threshold, decimal markup, List<ScheduledCalculationType> calculationsPrevented, string entityName, string childEntityName, int? costEstimateLineNumber, Guid projectId, ProjectMessageSource? viewTarget, bool consolidateSimilarMessages) : base(level, source, viewAction, errorMessage, errorDetails, entityId, lineNumber, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            // _roundTo is not a constructor parameter here, so a deserialised message keeps 0.
            _projectId = projectId;
            LineNumber = lineNumber;
            EntityId = entityId;
            Threshold = threshold;
            Markup = markup;
        }

        /// <summary>
        /// A fraction, where 0.05 means 5%. Subclasses multiply the difference from Markup by 100
        /// before display.
        /// </summary>
        public decimal Threshold { get; set; }

        /// <summary>
        /// Effective markup as a fraction, on the same scale as Threshold.
        /// </summary>
        public decimal Markup { get; set; }
    }
}
