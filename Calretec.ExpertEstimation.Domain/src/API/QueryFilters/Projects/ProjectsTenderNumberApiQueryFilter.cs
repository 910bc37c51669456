/*
 * Narrows projects to those whose TenderNumber satisfies HasThePhrase with the requested
 * TenderNumber, rather than a plain equality test.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Projects
{
    [ApiQueryFilterField("TenderNumber")]
    public class ProjectsTenderNumberApiQueryFilter : ApiQueryFilter<ProjectMetadataDto, ProjectsRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<ProjectMetadataDto> toFilter, ProjectsRequestModel requestModel)
        {
            // With no TenderNumber in the request every project is kept.
            if (requestModel.TenderNumber == null)
                return toFilter;
            else
                return toFilter.Where(p => p.TenderNumber.HasThePhrase(requestModel.TenderNumber));
        }
    }
}
