/*
 * Keeps projects submitted strictly after SubmittedDateAfter, comparing only the stored value's
 * clock time and ignoring its offset; projects never submitted are excluded.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.Projects;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Projects
{
    [ApiQueryFilterField("SubmittedDateAfter")]
    public class ProjectsSubmittedDateAfterApiQueryFilter : ApiQueryFilter<ProjectMetadataDto, ProjectsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<ProjectMetadataDto> toFilter, ProjectsRequestModel requestModel)
        {
            // A null bound returns the query unchanged, so in that case unsubmitted projects stay
            // in.
            if (requestModel.SubmittedDateAfter == null)
                return toFilter;
            else
                return toFilter.Where(p => p.SubmittedDate != null && p.SubmittedDate.Value.DateTime > requestModel.SubmittedDateAfter.Value);
        }
    }
}
