namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Projects
{
    using System.Linq;
    using Calretec.ExpertEstimation.Dtos.Projects;
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;

    /// <summary>
    /// <para>
    /// An <see cref="ApiQueryFilter{TDtoModel,TRequestModel}"/> that filters projects by the 
    /// property, <see cref="ProjectsRequestModel.SubmissionDueDateAfter"/>, and passes those 
    /// projects through where their <see cref="ProjectMetadataDto.SubmissionDueDate"/> is greater than.
    /// </para>
    /// <para>
    /// <strong>This filter will only be applied</strong> when the equivalent property,
    /// <see cref="ProjectsRequestModel.SubmissionDueDateAfter"/>, HasValue.  This filter does not come into
    /// play (at all) when no value was given for the associated property.
    /// </para>
    /// </summary>
    [ApiQueryFilterField(nameof(ProjectsRequestModel.SubmissionDueDateAfter))]
    public class ProjectsSubmissionDueDateAfterApiQueryFilter : ApiQueryFilter<ProjectMetadataDto, ProjectsRequestModel>
    {
        /// <summary>
        /// Does the actual query filtering - it filters projects by the request model's
        /// <see cref="ProjectsRequestModel.SubmissionDueDateAfter"/> by passing
        /// those through where the projects' SubmissionDueDate is greater than the given 
        /// <see cref="ProjectsRequestModel.SubmissionDueDateAfter"/>.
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
            // An absent SubmissionDueDateAfter leaves the queryable untouched, so this filter adds
            // no Where clause at all. Reading .Value below without this guard would throw for a
            // request that omits the field.
            if (!requestModel.SubmissionDueDateAfter.HasValue)
            {
                return toFilter;
            }

            // Projects with no SubmissionDueDate never pass, because the HasValue test runs before
            // .Value is read. The comparison is strict, so a project due exactly at the given
            // instant is excluded. Only the DateTime part of the offset value is compared, which
            // drops the offset, so values with different offsets are compared as if they were
            // local times.
            return toFilter.Where(p => p.SubmissionDueDate.HasValue &&
                                       p.SubmissionDueDate.Value.DateTime > requestModel.SubmissionDueDateAfter.Value);
        }
    }
}
