// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Services.API.APIv2
{
    using Calretec.ExpertEstimation.APIv2Models.RequestModels;
    using Calretec.ExpertEstimation.APIv2Models.ResponseModels;

    /// <summary>
    /// Returns a project's summary information as a response model, built from a
    /// ProjectSummaryRequestModel argument.
    /// </summary>
    public interface IProjectSummaryApiQueryDomainService
    {
        ProjectSummaryResponseModel GetProjectSummaryInformation(
            ProjectSummaryRequestModel projectId);       
    }
}
