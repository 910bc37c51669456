namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Projects
{
    using System.Linq;
    using Calretec.ExpertEstimation.Dtos.Projects;
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;

    /// <summary>
    /// <para>
    /// An <see cref="ApiQueryFilter{TDtoModel,TRequestModel}"/> that filters projects by the 
    /// property, <see cref="ProjectsRequestModel.LastModifiedDateAfter"/>, and passes those 
    /// projects through where their <see cref="ProjectMetadataDto.LastModifiedDate"/> is greater than.
    /// </para>
    /// <para>
    /// <strong>This filter will only be applied</strong> when the equivalent property,
    /// <see cref="ProjectsRequestModel.LastModifiedDateAfter"/>, HasValue.  This filter does not come into
    /// play (at all) when no value was given for the associated property.
    /// </para>
    /// </summary>
    [ApiQueryFilterField(nameof(ProjectsRequestModel.LastModifiedDateAfter))]
    public class ProjectsLastModifiedDateAfterApiQueryFilter : ApiQueryFilter<ProjectMetadataDto, ProjectsRequestModel>
    {
        /// <summary>
        /// Does the actual query filtering - it filters projects by the request model's
        /// <see cref="ProjectsRequestModel.LastModifiedDateAfter"/> by passing
        /// those through where the projects' LastModifiedDate is greater than the given 
        /// <see cref="ProjectsRequestModel.LastModifiedDateAfter"/>.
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
            // An absent LastModifiedDateAfter leaves the queryable untouched, so this filter adds
            // no Where clause at all. Reading .Value below without this guard would throw for a
            // request that omits the field.
            if (!requestModel.LastModifiedDateAfter.HasValue)
            {
                return toFilter;
            }

            // LastModifiedDate is read without a HasValue test, unlike Created, so every project
            // takes part in the comparison. The comparison is strict, so a project modified
            // exactly at the given instant is excluded. Only the DateTime part of the offset value
            // is compared.
            return toFilter.Where(p => p.LastModifiedDate.DateTime > requestModel.LastModifiedDateAfter.Value);
        }
    }
}
