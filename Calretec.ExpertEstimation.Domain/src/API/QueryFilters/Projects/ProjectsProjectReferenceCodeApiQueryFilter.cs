namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Projects
{
    using System.Linq;
    using Calretec.ExpertEstimation.Dtos.Projects;
    using Calretec.ExpertEstimation.Extensions;
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;

    /// <summary>
    /// <para>
    /// An <see cref="ApiQueryFilter{TDtoModel,TRequestModel}"/> that filters projects by the 
    /// property, <see cref="ProjectsRequestModel.ProjectReferenceCode"/>, and passes those 
    /// projects through where their <see cref="ProjectMetadataDto.ProjectReferenceCode"/> 
    /// contains the given value.
    /// </para>
    /// <para>
    /// <strong>This filter will only be applied</strong> when the equivalent property,
    /// <see cref="ProjectsRequestModel.ProjectReferenceCode"/>, HasValue.  This filter does not come into
    /// play (at all) when no value was given for the associated property.
    /// </para>
    /// </summary>
    [ApiQueryFilterField(nameof(ProjectsRequestModel.ProjectReferenceCode))]
    public class ProjectsProjectReferenceCodeApiQueryFilter : ApiQueryFilter<ProjectMetadataDto, ProjectsRequestModel>
    {
        /// <summary>
        /// Does the actual query filtering - it filters projects by the request model's
        /// <see cref="ProjectsRequestModel.ProjectReferenceCode"/> by passing
        /// those through where the projects' ProjectReferenceCode contains the given 
        /// <see cref="ProjectsRequestModel.ProjectReferenceCode"/>.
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
            // Only null skips this filter. An empty ProjectReferenceCode string still goes on to
            // the phrase match below, and what that match does with it is decided by HasThePhrase.
            // A maintainer changing this test changes which requests are filtered.
            if (requestModel.ProjectReferenceCode == null)
            {
                return toFilter;
            }

            // Each project's ProjectReferenceCode is matched against the requested text through
            // HasThePhrase, not by equality. A partial code given in the request can therefore be
            // checked against longer codes. Any translating query provider must be able to handle
            // this extension method.
            return toFilter.Where(p => p.ProjectReferenceCode.HasThePhrase(requestModel.ProjectReferenceCode));
        }
    }
}
