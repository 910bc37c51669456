/*
 * Answers a quantities-over-time query for one cash flow scenario of a project. It checks the
 * request ids, refuses projects that require a password, and loads the project's scenarios
 * together with its direct and overhead cost schedules. Each child activity under the scenario's
 * direct-cost and overhead-cost activities is linked back to a cost item. That item is reported
 * with its schedule quantity and the activity's per-period quantities. Failures return early
 * through the base class's CreateErrorResponse with a status code, while success sets OK, and the
 * lookup dictionaries built in the public method are read only by the private builder.
 */
namespace Calretec.ExpertEstimation.Domain.Services.API.APIv2
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Net;

  using Autofac.Features.Metadata;

  using Calretec.ExpertEstimation.APIv2Models.RequestModels;
  using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
  using Calretec.ExpertEstimation.Domain.API;
  using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
  using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
  using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
  using Calretec.ExpertEstimation.Domain.Repositories;
  using Calretec.ExpertEstimation.Domain.Services.Query;
  using Calretec.ExpertEstimation.Dtos.Activities;
  using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
  using Calretec.ExpertEstimation.Enums;

  /// <summary>
  /// Domain Service for CashFlowQuantitiesOverTime API Queries
  /// </summary>
  public class CashFlowQuantitiesOverTimeApiQueryDomainService : ApiQueryDomainServiceBase, ICashFlowQuantitiesOverTimeApiQueryDomainService
  {
    /// <summary>
    /// These collaborators are assigned once in the constructor and only read afterwards, so one
    /// instance can serve repeated queries without carrying state between them.
    /// </summary>
    private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;
    private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
    private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
    private readonly IProjectInformationQueryDomainService _projectInformationQueryDomainService;

    /// <summary>
    /// Initializes a new instance of the <see cref="CashFlowQuantitiesOverTimeApiQueryDomainService"/> class.
    /// </summary>
    /// <param name="cashFlowScenariosRepository">
    /// The Cash Flow Scenarios Repository
    /// </param>
    /// <param name="directCostScheduleRepository">
    /// the direct Cost Schedule Repository
    /// </param>
    /// <param name="overheadCostScheduleRepository">
    /// the overhead Cost Schedule Repository
    /// </param>
    /// <param name="projectInformationQueryDomainService">
    /// The project information query domain service.
    /// </param>
    /// <param name="queryFilters">
    /// The query Filters
    /// </param>
    public CashFlowQuantitiesOverTimeApiQueryDomainService(
      ICashFlowScenariosRepository cashFlowScenariosRepository,
      IDirectCostScheduleRepository directCostScheduleRepository,
      IOverheadCostScheduleRepository overheadCostScheduleRepository,
      IProjectInformationQueryDomainService projectInformationQueryDomainService,
      IEnumerable<Meta<IApiQueryFilter, ApiQueryFilterMetadata>> queryFilters)
      : base(queryFilters)
    {
      this._cashFlowScenariosRepository = cashFlowScenariosRepository;
      this._directCostScheduleRepository = directCostScheduleRepository;
      this._overheadCostScheduleRepository = overheadCostScheduleRepository;
      this._projectInformationQueryDomainService = projectInformationQueryDomainService;
    }

    /// <summary>
    /// gets the quantities by each direct cost item and overhead cost item per date.
    /// </summary>
    /// <param name="requestModel">
    /// The request Model.
    /// </param>
    /// <returns>
    /// The Response Model containing the DTO for the cash flow scenario. This is a direct conversion and does not use
    ///   any mapper.
    /// </returns>
    public CashFlowQuantitiesOverTimeResponseModel GetCashFlowQuantitiesOverTimeForScenario(CashFlowQuantitiesOverTimeRequestModel requestModel)
    {
      // The checks run in a fixed order, and the first failing one decides the response. A missing
      // project id or scenario id gives BadRequest, a protected project gives Forbidden, and an
      // unknown scenario or another calculation method gives BadRequest again.
      if (!requestModel.ProjectId.HasValue)
      {
        return this.CreateErrorResponse<CashFlowQuantitiesOverTimeResponseModel>(
          ApiQueryResources.ProjectIdNeededErrorTitle,
          ApiQueryResources.ProjectIdNeededErrorDescription,
          requestModel.ProjectId,
          statusCode: HttpStatusCode.BadRequest);
      }

      if (!requestModel.ScenarioId.HasValue)
      {
        return this.CreateErrorResponse<CashFlowQuantitiesOverTimeResponseModel>(
            ApiQueryResources.NoScenarioIdErrorTitle,
            ApiQueryResources.NoScenarioIdErrorDescription,
            requestModel.ProjectId,
            statusCode: HttpStatusCode.BadRequest);
      }

      Guid projectId = requestModel.ProjectId.Value;
      var projectPasswordRequirements = _projectInformationQueryDomainService.GetProjectPasswordRequirements();
      // A project with no entry in the requirements map is treated as unprotected, so only an
      // entry whose value is true produces the Forbidden response.
      if (projectPasswordRequirements.ContainsKey(projectId) && projectPasswordRequirements[projectId])
      {
        return this.CreateErrorResponse<CashFlowQuantitiesOverTimeResponseModel>(
            ApiQueryResources.ApiPasswordProtectedErrorTitle,
            ApiQueryResources.ApiPasswordProtectedErrorMessage,
            projectId,
            statusCode: HttpStatusCode.Forbidden);
      }

      Guid scenarioId = requestModel.ScenarioId.Value;

      // The project's whole scenarios aggregate is read and the scenario is picked by id in
      // memory. A scenario id from another project is therefore not found here and falls into the
      // not-found error.
      CashFlowScenarios cashFlowScenarios = _cashFlowScenariosRepository.GetForRead(projectId, true);

      CashFlowScenario scenario = cashFlowScenarios.Scenarios.FirstOrDefault(sc => sc.Id == scenarioId);
      if (scenario == null)
      {
        return this.CreateErrorResponse<CashFlowQuantitiesOverTimeResponseModel>(
          ApiQueryResources.ScenarioNotFoundErrorTitle,
          ApiQueryResources.ScenarioNotFoundErrorDescription,
          statusCode: HttpStatusCode.BadRequest,
          projectId: requestModel.ProjectId);
      }

      // A scenario found under the project but using any other calculation method is rejected with
      // BadRequest rather than answered with its per-period quantities.
      if (scenario.CalculationMethod != CashFlowCalculationMethod.QuantitiesOverTime)
      {
        return this.CreateErrorResponse<CashFlowQuantitiesOverTimeResponseModel>(
          ApiQueryResources.NotQuantitiesOverTimeErrorTitle,
          ApiQueryResources.NotQuantitiesOverTimeErrorDescription,
          statusCode: HttpStatusCode.BadRequest,
          projectId: requestModel.ProjectId);
      }

      // Builds an item id to quantity map for every item in each schedule. Quantities stay
      // nullable here and are passed unchanged into each response item's Quantity, unlike the
      // per-period values, which are defaulted to zero.
      Dictionary<Guid, decimal?> directCostItems = this._directCostScheduleRepository.GetForRead(projectId, true).ItemsById.Values
        .ToDictionary(i => i.Id, i => i.Quantity);

      Dictionary<Guid, decimal?> overheadCostItems = this._overheadCostScheduleRepository.GetForRead(projectId, true).ItemsById.Values
        .ToDictionary(i => i.Id, i => i.Quantity);

      CashFlowScenarioDto dto = new CashFlowScenarioDto(scenario);

      ActivityDto dcCosts = dto.Activities.FirstOrDefault(a => a.ActivityType == ActivityType.DirectCosts);

      ActivityDto ohCosts = dto.Activities.FirstOrDefault(a => a.ActivityType == ActivityType.OverheadCosts);

      // Links each child activity to the first key of its allocations. For example, activity A
      // with direct cost allocations keyed by item X gives the entry A to X. An activity with
      // several allocation keys reports only the first one the key collection yields.
      Dictionary<Guid, Guid> directCostItemIdByActivityId = dcCosts
                                                       .Activities
                                                       .ToDictionary(
                                                         i => i.Id,
                                                         i => i.DirectCostAllocations.Keys.First());

      Dictionary<Guid, Guid> overheadCostItemIdByActivityId = ohCosts
                                                       .Activities
                                                       .ToDictionary(
                                                         i => i.Id,
                                                         i => i.OverheadCostAllocations.Keys.First());

      // StatusCode is set to OK on success, while errors set it through the error response
      // helper.
      CashFlowQuantitiesOverTimeResponseModel cr = new CashFlowQuantitiesOverTimeResponseModel()
                                                     {
                                                       ProjectId = requestModel.ProjectId,
                                                       StatusCode = HttpStatusCode.OK,
                                                     };

      // Each child activity becomes one response item, in the order the DTO lists them, and the
      // direct and overhead groups use their own quantity and link maps.
      cr.DirectCostItems = dcCosts.Activities.Select(act => this.BuildCashFlowQuantitiesOverTimeItemReponseModel(act, directCostItems, directCostItemIdByActivityId)).ToArray();

      cr.OverheadCostItems = ohCosts.Activities.Select(act => this.BuildCashFlowQuantitiesOverTimeItemReponseModel(act, overheadCostItems, overheadCostItemIdByActivityId)).ToArray();

      return cr;
    }

    /// <summary>
    /// Looks up the item id linked to the activity, then that item's schedule quantity, and copies
    /// each period start and quantity from the activity. A null period quantity becomes 0 while the
    /// item-level Quantity may stay null. For example, quantities of 5 for one period and null for
    /// the next give two entries, 5 and 0.
    /// </summary>
    private QuantitiesOverTimeItemResponseModel BuildCashFlowQuantitiesOverTimeItemReponseModel(ActivityDto activity, Dictionary<Guid, decimal?> itemQuantitiesById, Dictionary<Guid, Guid> itemIdByActivityId)
    {
      return new QuantitiesOverTimeItemResponseModel()
               {
                 Id = itemIdByActivityId[activity.Id],
                 Quantity = itemQuantitiesById[itemIdByActivityId[activity.Id]],
                 DateQuantities = activity.Quantities
                   .Select(dq => new DateQuantityResponseModel()
                                   {
                                     PeriodStartDate = dq.Key,
                                     Quantity = dq.Value ?? 0,
                                   }).ToArray()
               };
    }
  }
}
