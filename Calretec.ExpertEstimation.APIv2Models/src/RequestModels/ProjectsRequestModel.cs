/*
 * Defines the filters for listing projects, plus an empty request for one project's summary. The
 * list request implements the request interface directly instead of extending the project request.
 * As a result its project id is an optional query value rather than a required path value. Text
 * filters are described as substring matches. Each date comes as a before, after and equal trio,
 * and the project total as a less-than, more-than and equal trio. Every filter is nullable or a
 * reference type, so each is null until a caller sets it. The summary request adds nothing to the
 * inherited required path project id.
 */
using Calretec.ExpertEstimation.APIv2Models.Attributes;
using System;

namespace Calretec.ExpertEstimation.APIv2Models.RequestModels
{
    public class ProjectsRequestModel : IRequestModel
    {
        /// <summary>
        /// Required is set to false explicitly. In the project request, the property with the same
        /// name is true and path-bound.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Required = false, Description = "Filter Projects by a Project Id.")]
        public Guid? ProjectId { get; set; }

        /// <summary>
        /// Text filters stay null when unset; their metadata describes matching by containment, not
        /// equality.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Name containing the parameter.")]
        public string Name { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Description containing the parameter.")]
        public string Description { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Project Type containing the parameter.")]
        public string ProjectType { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Project Status containing the parameter.")]
        public string ProjectStatus { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Client containing the parameter.")]
        public string Client { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Project Reference Code containing the parameter.")]
        public string ProjectReferenceCode { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Tender Number containing the parameter.")]
        public string TenderNumber { get; set; }

        /// <summary>
        /// Each date filter has three independent nullable parts, so LastModifiedDateAfter and
        /// LastModifiedDateBefore may both be set, with or without LastModifiedDate.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Last Modified date before the value provided as the parameter.")]
        public DateTime? LastModifiedDateBefore { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Last Modified date after the value provided as the parameter.")]
        public DateTime? LastModifiedDateAfter { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Last Modified date equal to the value provided as the parameter.")]
        public DateTime? LastModifiedDate { get; set; }

        /// <summary>
        /// Created date uses the same before, after and equal trio.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Created Modified date before the value provided as the parameter.")]
        public DateTime? CreatedDateBefore { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Created Modified date after the value provided as the parameter.")]
        public DateTime? CreatedDateAfter { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Created Modified date equal to the value provided as the parameter.")]
        public DateTime? CreatedDate { get; set; }

        /// <summary>
        /// Submission due date repeats the before, after and equal trio.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Submission Due Date Modified date before the value provided as the parameter.")]
        public DateTime? SubmissionDueDateBefore { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Submission Due Date Modified date after the value provided as the parameter.")]
        public DateTime? SubmissionDueDateAfter { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Submission Due Date equal to the value provided as the parameter.")]
        public DateTime? SubmissionDueDate { get; set; }

        /// <summary>
        /// Submitted date repeats the before, after and equal trio.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Submitted Date Modified date before the value provided as the parameter.")]
        public DateTime? SubmittedDateBefore { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Submitted Date Modified date after the value provided as the parameter.")]
        public DateTime? SubmittedDateAfter { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Submitted Date equal to the value provided as the parameter.")]
        public DateTime? SubmittedDate { get; set; }

        /// <summary>
        /// The project total uses less-than and more-than bounds instead of before and after, with
        /// the exact-match property last. Each is a nullable decimal.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Project Total less than the value provided as the parameter.")]
        public decimal? ProjectTotalLessThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Project Total more than  the value provided as the parameter.")]
        public decimal? ProjectTotalMoreThan { get; set; }

        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Project Total equal to the value provided as the parameter.")]
        public decimal? ProjectTotal { get; set; }

        /// <summary>
        /// A text filter like the others, matched by containment per its metadata.
        /// </summary>
        [RequestMetadata(Loc = RequestParamLoc.Query, Description = "Filter Projects by a Base Currency containing the parameter.")]
        public string ProjectBaseCurrency { get; set; }
    }

    /// <summary>
    /// Takes only the inherited required path project id and shares none of the list filters above.
    /// </summary>
    public class ProjectSummaryRequestModel : ProjectRequestModel
    {
    }
}
