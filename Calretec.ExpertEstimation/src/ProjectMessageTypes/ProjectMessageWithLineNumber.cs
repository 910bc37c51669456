using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes
{
    // This class is used to store a line number and id from a line collection (CostEstimate, TakeOff , etc.)
    // to uniquely reference the line that caused the issue
    public abstract class ProjectMessageWithLineNumber: ProjectMessage
    {
        /// <summary>
        /// Null when the message does not point at a single numbered line; set only through the
        /// constructors.
        /// </summary>
        public int? LineNumber { get; set; }

        /// <summary>
        /// Parameterless constructor so derived types can offer an empty instance; LineNumber stays
        /// null.
        /// </summary>
        protected ProjectMessageWithLineNumber() : base()
        {
            
        }

        /// <summary>
        /// Used when raising a new message; the base picks the level, and the line number is stored
        /// after the base has run.
        /// </summary>
        protected ProjectMessageWithLineNumber(ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, Guid entityId, int? lineNumber = null, string subject = null)
            : base(source, viewAction, errorMessage, null, entityId, subject)
        {
            LineNumber = lineNumber;
        }

        /// <summary>
        /// A new message with its details and the names, line and view target it refers to.
        /// </summary>
        protected ProjectMessageWithLineNumber(ProjectMessageSource source, ProjectMessageViewAction viewAction, string errorMessage, string errorDetails, Guid entityId, int? lineNumber = null, string entityName = null, string childEntityName = null, int? costEstimateLineNumber = null, Guid? childEntityId = null, ProjectMessageSource? viewTarget = null, bool consolidateSimilarMessages = false) : base(source, viewAction, errorMessage, errorDetails, entityId, entityName, childEntityName, costEstimateLineNumber, childEntityId, viewTarget, consolidateSimilarMessages)
        {
            LineNumber = lineNumber;
        }
        
        /// <summary>
        /// This constructor is used to re-constitute an existing ProjectMessageWithLineNumber.  In normal cases,
        /// this calvetro constructor isn't used, but rather it is used in conjunction with inheritance.  
        ///
        /// If you're creating a new ProjectMessageWithLineNumber'ish-class, you should generate
        /// your constructor call such that it passes in the appropriate line numbers and most-importantly, the
        /// ProjectMessageLevel.
        /// </summary>
        [JsonConstructor]
        protected ProjectMessageWithLineNumber(ProjectMessageLevel level,
            ProjectMessageSource source,
            ProjectMessageViewAction viewAction,
            string errorMessage,
            string errorDetails,
            Guid entityId,
            int? lineNumber,
            List<ScheduledCalculationType> calculationsPrevented,
            Guid? childEntityId = null,
            string entityName = null,
            string childEntityName = null,
            int? costEstimateLineNumber = null,
            ProjectMessageSource? viewTarget = null,
            bool consolidateSimilarMessages = false) : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            // Restored last so a rebuilt message keeps the line number it was saved with,
            // independent of any base defaults.
            LineNumber = lineNumber;
        }
    }
}
