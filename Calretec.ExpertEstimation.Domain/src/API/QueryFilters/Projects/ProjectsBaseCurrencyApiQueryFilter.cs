/*
 * Narrows a project metadata query to those whose base currency matches the requested phrase, and
 * leaves the query as it is when no currency was requested.
 */
using System.Linq;
using System.Linq.Expressions;

using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Projects
{
    /// <summary>
    /// Limits the projects by the ProjectBaseCurrency field.
    /// </summary>
    [ApiQueryFilterField(nameof(ProjectsRequestModel.ProjectBaseCurrency))]
    public class ProjectsBaseCurrencyApiQueryFilter : ApiQueryFilter<
        ProjectMetadataDto,
        ProjectsRequestModel>
    {
        protected override IQueryable<object> DoFilter(
            IQueryable<ProjectMetadataDto> toFilter,
            ProjectsRequestModel requestModel)
        {
            // A null currency means the filter is not in use, so the query is handed back
            // untouched.
            if (requestModel.ProjectBaseCurrency == null)
            {
                return toFilter;
            }

            // Where only adds the predicate to the query, so the match runs when the query is
            // enumerated, not here.
            return
                toFilter.Where(
                    p => p.ProjectBaseCurrency.HasThePhrase(
                        requestModel.ProjectBaseCurrency));
        }
    }
}
