/*
 * Keeps projects due strictly before SubmissionDueDateBefore, comparing the stored DateTimeOffset
 * by its DateTime part, so a value of 09:00 at +02:00 counts as 09:00 rather than its 07:00 UTC
 * instant.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.Projects;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Projects
{
    [ApiQueryFilterField("SubmissionDueDateBefore")]
    public class ProjectsSubmissionDueDateBeforeApiQueryFilter : ApiQueryFilter<ProjectMetadataDto, ProjectsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<ProjectMetadataDto> toFilter, ProjectsRequestModel requestModel)
        {
            // Projects without a due date drop out once a bound is given.
            if (requestModel.SubmissionDueDateBefore == null)
                return toFilter;
            else
                return toFilter.Where(p => p.SubmissionDueDate != null && p.SubmissionDueDate.Value.DateTime < requestModel.SubmissionDueDateBefore.Value);
        }
    }
}
