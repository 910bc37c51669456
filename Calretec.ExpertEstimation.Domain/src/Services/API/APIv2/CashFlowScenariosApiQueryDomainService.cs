/*
 * Answers a per-project API request for the project's cash flow scenarios. After two guard checks,
 * that a project id is present and that the project is not password protected, it reads the
 * project's scenarios and wraps each one in a DTO. It narrows the DTOs with the query filters
 * registered for the DTO type and this request model type. Each remaining DTO is mapped to a
 * response model, with enum values turned into description strings.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Domain.API;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.API.APIv2
{
    public class CashFlowScenariosApiQueryDomainService : ApiQueryDomainServiceBase, ICashFlowScenariosApiQueryDomainService
    {
	    private readonly IProjectInformationQueryDomainService _projectInformationQueryDomainService;
	    private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;

	    public CashFlowScenariosApiQueryDomainService(
            ICashFlowScenariosRepository cashFlowScenariosRepository,
            IProjectInformationQueryDomainService projectInformationQueryDomainService,
            IEnumerable<Meta<IApiQueryFilter, ApiQueryFilterMetadata>> queryFilters
        )
            : base(queryFilters)
        {
		    _cashFlowScenariosRepository = cashFlowScenariosRepository;
		    _projectInformationQueryDomainService = projectInformationQueryDomainService;
	    }

	    public CashFlowScenariosResponseModel GetCashFlowScenariosForProject(CashFlowScenariosRequestModel requestModel)
	    {
		    // A missing id yields 400 with no ProjectId on the response.
		    if (!requestModel.ProjectId.HasValue)
			    return CreateErrorResponse<CashFlowScenariosResponseModel>(ApiQueryResources.ProjectIdNeededErrorTitle,
				    ApiQueryResources.ProjectIdNeededErrorDescription,
				    requestModel.ProjectId,
				    System.Net.HttpStatusCode.BadRequest);

		    var projectId = requestModel.ProjectId.Value;

		    var projectPasswordRequirements = _projectInformationQueryDomainService.GetProjectPasswordRequirements();

		    // Only a project listed with true is refused with 403; unlisted projects pass.
		    if (projectPasswordRequirements.ContainsKey(projectId) &&
		        projectPasswordRequirements[projectId])
			    return CreateErrorResponse<CashFlowScenariosResponseModel>(ApiQueryResources.ApiPasswordProtectedErrorTitle,
				    ApiQueryResources.ApiPasswordProtectedErrorMessage,
				    projectId,
				    System.Net.HttpStatusCode.Forbidden);

		    // No active scenario is required here, so a project with none active still gets its
		    // full list.
		    var allScenarios = _cashFlowScenariosRepository.GetForRead(projectId);

		    var filteredScenarios = GetFilteredCashFlowScenarios(requestModel, allScenarios);

		    var responseModel = new CashFlowScenariosResponseModel
		    {
			    ProjectId = requestModel.ProjectId,
			    StatusCode = System.Net.HttpStatusCode.OK,

			    Scenarios = filteredScenarios
				    .Select(BuildCashFlowScenarioResponseModel).ToArray(),
		    };

		    return responseModel;
	    }

	    /// <summary>
	    /// Copies the scenario fields one to one, except activity source, calculation method and
	    /// period length, which are enums rendered as text through ToDescription.
	    /// </summary>
	    private CashFlowScenarioResponseModel BuildCashFlowScenarioResponseModel(CashFlowScenarioDto scenarioDto)
	    {
		    return new CashFlowScenarioResponseModel
		    {
			    Name = scenarioDto.Name,
			    Id = scenarioDto.Id,
			    Description = scenarioDto.Description,
			    ActivitySource = scenarioDto.ActivitySource.ToDescription(),
			    CalculationMethod = scenarioDto.CalculationMethod.ToDescription(),
			    FinishDate = scenarioDto.FinishDate,
			    StartDate = scenarioDto.StartDate,
			    IsActive = scenarioDto.IsActive,
			    PeriodLength = scenarioDto.PeriodLength.ToDescription()
		    };
	    }

	    /// <summary>
	    /// Wrapping the scenarios in DTOs makes Filter match filters registered for
	    /// CashFlowScenarioDto rather than for the entity type; the projection is lazy and only
	    /// runs inside Filter.
	    /// </summary>
	    private IEnumerable<CashFlowScenarioDto> GetFilteredCashFlowScenarios(CashFlowScenariosRequestModel requestModel, CashFlowScenarios allScenarios)
	    {
		    var allScenarioDtos = allScenarios.Scenarios.Select(sc => new CashFlowScenarioDto(sc));

		    return Filter(allScenarioDtos, requestModel);
        }
    }
}
