namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Projects
{
    using System.Linq;
    using Calretec.ExpertEstimation.Dtos.Projects;
    using Calretec.ExpertEstimation.Extensions;
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;

    /// <summary>
    /// <para>
    /// An <see cref="ApiQueryFilter{TDtoModel,TRequestModel}"/> that filters projects by the 
    /// property, <see cref="ProjectsRequestModel.Name"/>, and passes those 
    /// projects through where their <see cref="ProjectMetadataDto.Name"/> 
    /// contains the given value.
    /// </para>
    /// <para>
    /// <strong>This filter will only be applied</strong> when the equivalent property,
    /// <see cref="ProjectsRequestModel.Name"/>, HasValue.  This filter does not come into
    /// play (at all) when no value was given for the associated property.
    /// </para>
    /// </summary>
    [ApiQueryFilterField(nameof(ProjectsRequestModel.Name))]
    public class ProjectsNameApiQueryFilter : ApiQueryFilter<ProjectMetadataDto, ProjectsRequestModel>
    {
        /// <summary>
        /// Does the actual query filtering - it filters projects by the request model's
        /// <see cref="ProjectsRequestModel.Name"/> by passing
        /// those through where the projects' Name contains the given 
        /// <see cref="ProjectsRequestModel.Name"/>.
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
            // Only null skips this filter. An empty Name string still goes on to the phrase match
            // below, and what that match does with it is decided by HasThePhrase. A maintainer
            // changing this test changes which requests are filtered.
            if (requestModel.Name == null)
            {
                return toFilter;
            }

            // Each project's Name is matched against the requested text through the HasThePhrase
            // extension, not by equality. If this queryable is translated by a query provider,
            // that provider must be able to handle this extension method.
            return toFilter.Where(p => p.Name.HasThePhrase(requestModel.Name));
        }
    }
}
