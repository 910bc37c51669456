using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ProjectMessageTypes
{
    /// <summary>
    /// Represents a project message to indicate missing user defined column data in a resource, cost estimate line, or cost schedule item. 
    /// </summary>
    public abstract class MissingUserColumnProjectMessageBase : ProjectMessage
    {
        /// <summary>The user defined column name or formula token</summary>
        public string UserDefinedColumn { get; }

        /// <summary>The within-estimate line number.</summary>
        public int LineNumber { get; }

        /// <summary>Initializes a new instance of the <see cref="MissingUserColumnProjectMessageBase" /> class.</summary>
        protected MissingUserColumnProjectMessageBase()
        {
        }

        /// <summary>Initializes a new instance of the<see cref="MissingUserColumnProjectMessageBase" /> class.</summary>
        /// <param name="source">The <see cref="ProjectMessageSource"/> that this error message is associatged with.</param>
        /// <param name="viewTarget">The <see cref="ProjectMessageSource"/> that the UI should move to when the user attempts to view this message.</param>
        /// <param name="userDefinedColumn">The user defined column name or formula token</param>
        /// <param name="entityId">The unique identifier of the resource, cost estimate line, or cost schedule item.</param>
        /// <param name="lineNumber">The within-estimate line number.</param>
        /// <param name="description">The resource, cost estimate line, or cost schedule item description.</param>
        protected MissingUserColumnProjectMessageBase(ProjectMessageSource source, ProjectMessageSource? viewTarget, string userDefinedColumn, Guid entityId, int lineNumber,
            string description)
            : base(source, ProjectMessageViewAction.Highlight, description, string.Empty, entityId,
                costEstimateLineNumber: lineNumber, viewTarget: viewTarget, consolidateSimilarMessages: false)
        {
            // These values are also passed to the base class: the description becomes Message,
            // Details is an empty string, and lineNumber is used as both LineNumber and
            // CostEstimateLineNumber.
            UserDefinedColumn = userDefinedColumn;
            // The view action is always Highlight and consolidation is always off for messages
            // built through this constructor.
            LineNumber = lineNumber;
        }

        /// <summary>Initializes a new instance of the<see cref="MissingUserColumnProjectMessageBase" /> class.</summary>
        /// <param name="level">The <see cref="ProjectMessageLevel"/> of the called message.</param>
        /// <param name="source">The <see cref="ProjectMessageSource"/> of the CalculationEngine method that raised the message.</param>
        /// <param name="viewAction">The <see cref="ProjectMessageViewAction"/> that the UI should do when its being shown to user.</param>
        /// <param name="errorMessage">The project message error message string.</param>
        /// <param name="errorDetails">The project message error detail string.</param>
        /// <param name="entityId">The unique identifier of the resource, cost estimate line, or cost schedule item.</param>
        /// <param name="childEntityId">The unique identifier of the parent entity of the cost estimate line, or cost schedule item.</param>
        /// <param name="userDefinedColumn">The user defined column name or formula token</param>
        /// <param name="lineNumber">The within-estimate line number.</param>
        /// <param name="calculationsPrevented">The <see cref="ScheduledCalculationType"/> names of affected calculations.</param>
        /// <param name="entityName">Name of the main entity (Resource, CostEstimate).</param>
        /// <param name="childEntityName">Name of the related entity (WorkPackage, CostScheduleItem).</param>
        /// <param name="costEstimateLineNumber">The line number for a matching line-number type entity (Resource, CostEstimateLine).</param>
        /// <param name="viewTarget">The <see cref="ProjectMessageSource"/> that the UI should move to when the user attempts to view this message.</param>
        /// <param name="consolidateSimilarMessages">flag to group messages on body message (without ids)</param>
        [JsonConstructor]
        protected MissingUserColumnProjectMessageBase(ProjectMessageLevel level, ProjectMessageSource source, ProjectMessageViewAction viewAction,
            string errorMessage, string errorDetails, Guid entityId, Guid? childEntityId,
            string userDefinedColumn, int lineNumber, List<ScheduledCalculationType> calculationsPrevented, string entityName,
            string childEntityName, int? costEstimateLineNumber, ProjectMessageSource? viewTarget, bool consolidateSimilarMessages)
            : base(level, source, viewAction, errorMessage, errorDetails, entityId, calculationsPrevented, 
                childEntityId, entityName, childEntityName, costEstimateLineNumber, viewTarget, consolidateSimilarMessages)
        {
            // Here LineNumber and costEstimateLineNumber come in separately, so after
            // deserialization the two can hold different values.
            UserDefinedColumn = userDefinedColumn;
            // Level, CalculationsPrevented and the other shared fields are set by the base JSON
            // constructor; only these two get-only properties are set here.
            LineNumber = lineNumber;
        }

        /// <summary>
        /// Gets the default level of the <see cref="MissingUserColumnProjectMessageBase"/>.
        /// </summary>
        public static ProjectMessageLevel DefaultMessageLevel => ProjectMessageLevel.Error;

        /// <summary>
        /// Gets the default level of the <see cref="MissingUserColumnProjectMessageBase"/>.
        /// </summary>
        public override ProjectMessageLevel DefaultLevel => DefaultMessageLevel;
    }
}
