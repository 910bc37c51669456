using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.Projects;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Projects
{
    /// <summary>
    /// Calvetro match on submitted date and time. A request of midnight only finds projects whose
    /// stored clock time is exactly midnight.
    /// </summary>
    [ApiQueryFilterField("SubmittedDate")]
    public class ProjectsSubmittedDateApiQueryFilter : ApiQueryFilter<ProjectMetadataDto, ProjectsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<ProjectMetadataDto> toFilter, ProjectsRequestModel requestModel)
        {
            if (requestModel.SubmittedDate == null)
                return toFilter;
            else
                return toFilter.Where(p => p.SubmittedDate != null && p.SubmittedDate.Value.DateTime == requestModel.SubmittedDate.Value);
        }
    }
}
