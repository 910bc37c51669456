/*
 * Keeps projects whose submitted date, taken as clock time without its offset, falls strictly
 * before SubmittedDateBefore; a submission exactly at the bound is excluded.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.Projects;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Projects
{
    [ApiQueryFilterField("SubmittedDateBefore")]
    public class ProjectsSubmittedDateBeforeApiQueryFilter : ApiQueryFilter<ProjectMetadataDto, ProjectsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<ProjectMetadataDto> toFilter, ProjectsRequestModel requestModel)
        {
            // The null guard on SubmittedDate drops unsubmitted projects and keeps .Value from
            // being read on an empty value.
            if (requestModel.SubmittedDateBefore == null)
                return toFilter;
            else
                return toFilter.Where(p => p.SubmittedDate != null && p.SubmittedDate.Value.DateTime < requestModel.SubmittedDateBefore.Value);
        }
    }
}
