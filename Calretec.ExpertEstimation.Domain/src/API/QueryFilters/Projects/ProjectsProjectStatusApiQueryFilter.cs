namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Projects
{
    using System.Linq;
    using Calretec.ExpertEstimation.Dtos.Projects;
    using Calretec.ExpertEstimation.Extensions;
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;
    
    /// <summary>
    /// <para>
    /// An <see cref="ApiQueryFilter{TDtoModel,TRequestModel}"/> that filters projects by the 
    /// property, <see cref="ProjectsRequestModel.ProjectStatus"/>, and passes those 
    /// projects through where their <see cref="ProjectMetadataDto.ProjectStatus"/> 
    /// contains the given value.
    /// </para>
    /// <para>
    /// <strong>This filter will only be applied</strong> when the equivalent property,
    /// <see cref="ProjectsRequestModel.ProjectStatus"/>, HasValue.  This filter does not come into
    /// play (at all) when no value was given for the associated property.
    /// </para>
    /// </summary>
    [ApiQueryFilterField(nameof(ProjectsRequestModel.ProjectStatus))]
    public class ProjectsProjectStatusApiQueryFilter : ApiQueryFilter<ProjectMetadataDto, ProjectsRequestModel>
    {
        /// <summary>
        /// Does the actual query filtering - it filters projects by the request model's
        /// <see cref="ProjectsRequestModel.ProjectStatus"/> by passing
        /// those through where the projects' <see cref="ProjectStatus"/> contains the given 
        /// <see cref="ProjectsRequestModel.ProjectStatus"/>.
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
            // ProjectStatus in the request is text that is tested only for null. An empty string
            // still goes on to the phrase match below, and what that match does with it is decided
            // by HasThePhrase. A maintainer changing this test changes which requests are
            // filtered.
            if (requestModel.ProjectStatus == null)
            {
                return toFilter;
            }

            // The project's status is turned into its name with ToString before matching, so the
            // request text is compared with member names and not with numeric values. Renaming a
            // member of the status enum changes which requests match it. ToString must also be
            // translatable if a query provider runs this.
            return toFilter.Where(p => p.ProjectStatus.ToString().HasThePhrase(requestModel.ProjectStatus));
        }
    }
}
