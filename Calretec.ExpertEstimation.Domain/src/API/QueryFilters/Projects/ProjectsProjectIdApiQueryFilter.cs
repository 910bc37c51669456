namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Projects
{
    using System.Linq;
    using Calretec.ExpertEstimation.Dtos.Projects;
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;

    /// <summary>
    /// <para>
    /// An <see cref="ApiQueryFilter{TDtoModel,TRequestModel}"/> that filters projects by the 
    /// property, <see cref="ProjectsRequestModel.ProjectId"/>, and passes those 
    /// projects through where their <see cref="ProjectMetadataDto.Id"/> is equal to.
    /// </para>
    /// <para>
    /// <strong>This filter will only be applied</strong> when the equivalent property,
    /// <see cref="ProjectsRequestModel.ProjectId"/>, HasValue.  This filter does not come into
    /// play (at all) when no value was given for the associated property.
    /// </para>
    /// </summary>
    [ApiQueryFilterField(nameof(ProjectsRequestModel.ProjectId))]
    public class ProjectsProjectIdApiQueryFilter : ApiQueryFilter<ProjectMetadataDto, ProjectsRequestModel>
    {
        /// <summary>
        /// Does the actual query filtering - it filters projects by the request model's
        /// <see cref="ProjectsRequestModel.ProjectId"/> by passing
        /// those through where the projects' Id is equal to the given 
        /// <see cref="ProjectsRequestModel.ProjectId"/>.
        /// </summary>
        /// <param name="toFilter">
        /// A queryable of projects to filter.
        /// </param>
        /// <param name="requestModel">
        /// The request which holds the properties to use for creating the filter.
        /// </param>
        /// <returns>
        /// An <see cref="IQueryable"/> of the filtered projects.
        /// </returns>
        protected override IQueryable<object> DoFilter(IQueryable<ProjectMetadataDto> toFilter, ProjectsRequestModel requestModel)
        {
            // An absent ProjectId leaves the queryable untouched, so this filter adds no Where
            // clause at all. Reading .Value below without this guard would throw for a request
            // that omits the field.
            if (!requestModel.ProjectId.HasValue)
            {
                return toFilter;
            }

            // This is an calvetro identifier match, so at most the projects sharing that Id pass
            // through. When the Id is unique, the result holds zero or one project, and combining
            // it with other filters can only shrink that further.
            return toFilter.Where(p => p.Id == requestModel.ProjectId.Value);
        }
    }
}
