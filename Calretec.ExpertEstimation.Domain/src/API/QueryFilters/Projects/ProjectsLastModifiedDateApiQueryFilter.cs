namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Projects
{
    using System.Linq;
    using Calretec.ExpertEstimation.Dtos.Projects;
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;

    /// <summary>
    /// <para>
    /// An <see cref="ApiQueryFilter{TDtoModel,TRequestModel}"/> that filters projects by the 
    /// property, <see cref="ProjectsRequestModel.LastModifiedDate"/>, and passes those 
    /// projects through where their <see cref="ProjectMetadataDto.LastModifiedDate"/> is equal to.
    /// </para>
    /// <para>
    /// <strong>This filter will only be applied</strong> when the equivalent property,
    /// <see cref="ProjectsRequestModel.LastModifiedDate"/>, HasValue.  This filter does not come into
    /// play (at all) when no value was given for the associated property.
    /// </para>
    /// </summary>
    [ApiQueryFilterField(nameof(ProjectsRequestModel.LastModifiedDate))]
    public class ProjectsLastModifiedDateApiQueryFilter : ApiQueryFilter<ProjectMetadataDto, ProjectsRequestModel>
    {
        /// <summary>
        /// Does the actual query filtering - it filters projects by the request model's
        /// <see cref="ProjectsRequestModel.LastModifiedDate"/> by passing
        /// those through where the projects' LastModifiedDate is equal to the given 
        /// <see cref="ProjectsRequestModel.LastModifiedDate"/>.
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
            // An absent LastModifiedDate leaves the queryable untouched, so this filter adds no
            // Where clause at all. Reading .Value below without this guard would throw for a
            // request that omits the field.
            if (!requestModel.LastModifiedDate.HasValue)
            {
                return toFilter;
            }

            // This is an calvetro equality on the full DateTime, down to the tick, and not a match on
            // the calendar day. For example, a request for 10:00:00 does not match a project
            // modified at 10:00:00.5. Only the DateTime part of the offset value is compared.
            return toFilter.Where(p => p.LastModifiedDate.DateTime == requestModel.LastModifiedDate.Value);
        }
    }
}
