/*
 * Keeps projects whose submission due date, read as its clock time with the offset dropped,
 * exactly equals the request's SubmissionDueDate, so both date and time must match.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.Projects;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Projects
{
    [ApiQueryFilterField("SubmissionDueDate")]
    public class ProjectsSubmissionDueDateApiQueryFilter : ApiQueryFilter<ProjectMetadataDto, ProjectsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<ProjectMetadataDto> toFilter, ProjectsRequestModel requestModel)
        {
            // Projects with no due date are left out when the filter applies, and the null test
            // also guards the .Value access.
            if (requestModel.SubmissionDueDate == null)
                return toFilter;
            else
                return toFilter.Where(p => p.SubmissionDueDate != null && p.SubmissionDueDate.Value.DateTime == requestModel.SubmissionDueDate.Value);
        }
    }
}
