/*
 * Answers a per-project API request for daily resource usage, grouped by schedule item and then by
 * resource. The request must pass three guard checks in order: a project id is present, the
 * project is not password protected, and an active cash flow scenario exists. Each failed check
 * returns an error response with its own status code. The service then reads the resource schedule
 * for resource names and the stored daily usage results. It flattens them to one row per date,
 * item and resource, and regroups those rows into the nested response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.APIv2Models.ResponseModels;
using Calretec.ExpertEstimation.Domain.API;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.API.APIv2
{
    public class CashFlowResourceUsageApiQueryDomainService : ApiQueryDomainServiceBase, ICashFlowResourceUsageApiQueryDomainService
    {
	    private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;
	    private readonly ICashFlowResourceUsageRepository _cashFlowResourceUsageRepository;
	    private readonly IResourceScheduleRepository _resourceScheduleRepository;
	    private readonly IProjectInformationQueryDomainService _projectInformationQueryDomainService;

	    public CashFlowResourceUsageApiQueryDomainService(
            ICashFlowScenariosRepository cashFlowScenariosRepository,
            ICashFlowResourceUsageRepository cashFlowResourceUsageRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            IProjectInformationQueryDomainService projectInformationQueryDomainService,
            IEnumerable<Meta<IApiQueryFilter, ApiQueryFilterMetadata>> queryFilters
            )
            : base(queryFilters)
        {
		    _cashFlowScenariosRepository = cashFlowScenariosRepository;
		    _cashFlowResourceUsageRepository = cashFlowResourceUsageRepository;
		    _resourceScheduleRepository = resourceScheduleRepository;
		    _projectInformationQueryDomainService = projectInformationQueryDomainService;
	    }


	    public CashFlowResourceUsagePerItemPerDayResponseModel GetCashFlowResourceUsagePerItemPerDayForProject(CashFlowResourceUsagePerItemPerDayRequestModel requestModel)
	    {
		    // A missing id yields 400, and because the null id is passed on, the error carries no
		    // ProjectId.
		    if (!requestModel.ProjectId.HasValue)
			    return CreateErrorResponse<CashFlowResourceUsagePerItemPerDayResponseModel>(ApiQueryResources.ProjectIdNeededErrorTitle,
				    ApiQueryResources.ProjectIdNeededErrorDescription,
				    requestModel.ProjectId,
				    System.Net.HttpStatusCode.BadRequest);

		    var projectId = requestModel.ProjectId.Value;

		    // The map is keyed by project id; a project absent from it counts as not protected and
		    // proceeds.
		    var projectPasswordRequirements = _projectInformationQueryDomainService.GetProjectPasswordRequirements();

		    if (projectPasswordRequirements.ContainsKey(projectId) &&
		        projectPasswordRequirements[projectId])
			    return CreateErrorResponse<CashFlowResourceUsagePerItemPerDayResponseModel>(ApiQueryResources.ApiPasswordProtectedErrorTitle,
				    ApiQueryResources.ApiPasswordProtectedErrorMessage,
				    projectId,
				    System.Net.HttpStatusCode.Forbidden);

		    var cashFlowScenarios = _cashFlowScenariosRepository.GetForRead(projectId);
		    var activeScenario = cashFlowScenarios.Scenarios.FirstOrDefault(s => s.IsActive);
		    // A project with no active scenario is rejected with 400 before any usage data is
		    // read.
		    if (activeScenario == null)
			    return CreateErrorResponse<CashFlowResourceUsagePerItemPerDayResponseModel>(ApiQueryResources.NoActiveScenarioErrorTitle,
				    ApiQueryResources.NoActiveScenarioErrorDescription,
				    requestModel.ProjectId,
				    System.Net.HttpStatusCode.BadRequest);

		    // Maps resource id to display name; every resource id in the usage results must be
		    // present here, because the projection below indexes this dictionary directly and
		    // throws on a missing key.
		    var resourceNamesById = _resourceScheduleRepository.GetForRead(projectId).ItemsById.Values.ToDictionary(r => r.Id, r => r.Name);

		    var cashFlowResourceUsageResults = _cashFlowResourceUsageRepository.GetForRead(projectId);
		    if (cashFlowResourceUsageResults.ItemsById.Values.None())
			    return CreateErrorResponse<CashFlowResourceUsagePerItemPerDayResponseModel>(ApiQueryResources.NoDailyResultsErrorTitle,
				    ApiQueryResources.NoDailyResultsErrorDescription,
				    requestModel.ProjectId,
				    System.Net.HttpStatusCode.BadRequest);


		    // Flattens each daily result through its activities down to item results, pairing each
		    // item result with the date of its daily result; the activity itself is dropped, so
		    // the same item under two activities on one date gives two rows.
		    var resultsByDate = cashFlowResourceUsageResults.ItemsById.Values.SelectMany(dailyResult => dailyResult.ActivityResultsByActivityId.Values.SelectMany(ar => ar.ItemResultsByItemId.Values), (dailyResult, itemResult) => new
		    {
			    dailyResult.PeriodEndDate,
			    ScheduleItemId = itemResult.ScheduleItemId,
			    ResourceUsage = itemResult.ResourceUsage
		    });

		    // Expands each row into one row per resource quantity; for example, item A on one date
		    // using resource R1 with quantity 3 and R2 with quantity 5 becomes two rows, (date, A,
		    // R1, 3) and (date, A, R2, 5).
		    var resultsByResourceAndDate = resultsByDate
			    .SelectMany(resultPerDay =>
				    resultPerDay.ResourceUsage.ResourceQuantities,
				    (resultPerDay, resource) =>
					    new
					    {
						    PeriodEndDate = resultPerDay.PeriodEndDate,
						    ScheduleItemId = resultPerDay.ScheduleItemId,
						    ResourceId = resource.Key,
						    ResourceName = resourceNamesById[resource.Key],
						    ResourceQuantity = resource.Value
					    });


		    // The groups keep the order in which items first appear in the flattened sequence.
		    var resourceUsagesByItemId = resultsByResourceAndDate.GroupBy(ru => ru.ScheduleItemId);

		    // Within each item, rows are grouped by a Tuple of resource id and name, which
		    // compares by value; continuing the example, item A gets two entries, R1 and R2, each
		    // holding one date quantity, 3 and 5.
		    var responseModel =
			    new CashFlowResourceUsagePerItemPerDayResponseModel
			    {
				    ProjectId = requestModel.ProjectId,
				    StatusCode = System.Net.HttpStatusCode.OK,

				    Items = resourceUsagesByItemId
					    .Select(ru => new CashFlowResourceUsagePerItemPerDayItemResponseModel
					    {
						    ItemId = ru.Key,
						    ResourceUsagePerDay = ru
							    .GroupBy(i => new Tuple<Guid, string>(i.ResourceId, i.ResourceName))
							    .Select(k => new CashFlowResourceUsagePerDayResponseModel
							    {
								    ResourceId = k.Key.Item1,
								    ResourceName = k.Key.Item2,
								    DateQuantities = k.Select(dq =>
									    new DateQuantityResponseModel
									    {
										    PeriodStartDate = dq.PeriodEndDate,
										    Quantity = dq.ResourceQuantity,
									    }).ToArray(),
							    }).ToArray()
					    })
					    .ToArray()
			    };

		    return responseModel;
	    }
    }
}
