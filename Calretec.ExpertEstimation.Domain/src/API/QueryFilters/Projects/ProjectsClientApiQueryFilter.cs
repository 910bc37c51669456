/*
 * Narrows a project metadata query to projects whose client matches the requested client phrase,
 * and passes the query through untouched when no client was given.
 */
using System.Linq;
using System.Linq.Expressions;

using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Projects
{
    /// <summary>
    /// Limits the projects by the Client field.
    /// </summary>
    [ApiQueryFilterField(nameof(ProjectsRequestModel.Client))]
    public class ProjectsClientApiQueryFilter : ApiQueryFilter<
        ProjectMetadataDto,
        ProjectsRequestModel>
    {
        protected override IQueryable<object> DoFilter(
            IQueryable<ProjectMetadataDto> toFilter,
            ProjectsRequestModel requestModel)
        {
            // A null client keeps every project in the result instead of filtering on an absent
            // value.
            if (requestModel.Client == null)
            {
                return toFilter;
            }

            return
                toFilter.Where(p => p.Client.HasThePhrase(requestModel.Client));
        }
    }
}
