/*
 * Returns save-point data for the project in the current context in two forms: its stored save
 * points, summarised as an info DTO, and a save point built in memory from the project's present
 * state, converted to a full DTO. Both methods follow the same pipeline: a domain service produces
 * save-point data for the context's project id, the DTO domain service converts it, and the result
 * is wrapped in a response. Neither method reads its request argument, so the project is set only
 * by the context.
 */
using System.Diagnostics.CodeAnalysis;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectSavePointDtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    [SuppressMessage("ReSharper", "UnusedVariable")]
    [SuppressMessage("ReSharper", "NotAccessedField.Local")]
    [SuppressMessage("ReSharper", "UnusedParameter.Local")]
    public class ProjectSavePointsQueryService : IProjectSavePointsQueryService
    {
        private readonly ICurrentContext _currentContext;
        private readonly IProjectSavePointsQueryDomainService _projectSavePointsQueryDomainService;
        private readonly IProjectSavePointCreationDomainService _projectSavePointCreationDomainService;
        private readonly IProjectSavePointsDtoDomainService _projectSavePointsDtoDomainService;

        public ProjectSavePointsQueryService(ICurrentContext currentContext, IProjectSavePointsQueryDomainService projectSavePointsQueryDomainService, IProjectSavePointCreationDomainService projectSavePointCreationDomainService, IProjectSavePointsDtoDomainService projectSavePointsDtoDomainService)
        {
            _currentContext = currentContext;
            _projectSavePointsQueryDomainService = projectSavePointsQueryDomainService;
            _projectSavePointCreationDomainService = projectSavePointCreationDomainService;
            _projectSavePointsDtoDomainService = projectSavePointsDtoDomainService;
        }

        public GetProjectSavePointsResponse GetProjectSavePoints(GetProjectSavePointsRequest request)
        {
            // The project's stored save points are fetched and handed as a whole to ToInfoDto,
            // whose single result fills the response.
            var savePoints = _projectSavePointsQueryDomainService.GetProjectSavePoints(_currentContext.ProjectId);
            var savePointsInfoDto = _projectSavePointsDtoDomainService.ToInfoDto(savePoints);

            return new GetProjectSavePointsResponse
            {
                ProjectSavePointsInfo = savePointsInfoDto
            };
        }

        public GetCurrentProjectStateAsSavePointDataResponse GetCurrentProjectStateAsSavePointData(GetCurrentProjectStateAsSavePointDataRequest request)
        {
            // A save point is created for the context's project through the creation domain
            // service and converted with ToDto rather than ToInfoDto, so this response carries the
            // full save-point DTO instead of the summary info form.
            var savePoint = _projectSavePointCreationDomainService.CreateSavePointInMemory(_currentContext.ProjectId);
            var savePointsDto = _projectSavePointsDtoDomainService.ToDto(savePoint);

            return new GetCurrentProjectStateAsSavePointDataResponse
            {
                ProjectSavePoints = savePointsDto
            };
        }
    }
}
