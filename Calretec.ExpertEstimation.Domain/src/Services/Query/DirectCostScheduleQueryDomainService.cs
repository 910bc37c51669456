/*
 * Builds read-only DTO views of a project's direct cost schedule for callers that display, relay
 * or inspect it. Most methods follow the same path: load the schedule aggregate by project id,
 * collect the cost estimate ids its items reference into a set, fetch those estimates in one batch
 * call, then map each item through the shared cost schedule DTO service, passing the default value
 * when an item's estimate was not returned. Result-oriented methods also load calculation results,
 * resource names and, when enabled, escalation results. Single-item methods look the item up by id
 * and throw a not-found exception when it is absent. Nothing is written back; the injected
 * services are the only shared state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Exceptions.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    /// <summary>
    /// Encapsulates domain processing logic of Direct Cost schedule domain entity.
    /// </summary>
    public class DirectCostScheduleQueryDomainService : DomainService, IDirectCostScheduleQueryDomainService
    {
        /// <summary>
        /// Dependencies are assigned once in the constructor and only read afterwards; no method in
        /// this class reassigns them.
        /// </summary>
        private readonly IProjectRepository _projectRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly ICostScheduleDtoDomainService _costScheduleDtoDomainService;
        private readonly ISpreadGroupsRepository _spreadGroupsRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IQuestionDefineDtoDomainService _questionDefineDtoDomainService;
        private readonly IManagedDefinesDtoDomainService _managedDefinesDtoDomainService;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IDirectCostEstimatesQueryDomainService _costEstimatesQueryDomainService;
        private readonly IDirectCostEstimateCalculationResultsQueryDomainService _costEstimateCalculationResultsQueryDomainService;
        private readonly IEscalationItemResultsRepository _escalationItemResultsRepository;
        private readonly ICashFlowScenarioQueryDomainService _cashFlowScenarioQueryDomainService;

        /// <summary>
        /// Stores each dependency as given, with no null checks here, so a null argument only
        /// surfaces when a method that uses that dependency runs.
        /// </summary>
        public DirectCostScheduleQueryDomainService(IDirectCostScheduleRepository directCostScheduleRepository,
                                                    ICostScheduleDtoDomainService costScheduleDtoDomainService,
                                                    ISpreadGroupsRepository spreadGroupsRepository,
                                                    IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
                                                    IQuestionDefineDtoDomainService questionDefineDtoDomainService,
                                                    IManagedDefinesDtoDomainService managedDefinesDtoDomainService,
                                                    IResourceScheduleRepository resourceScheduleRepository,
                                                    IDirectCostEstimatesQueryDomainService costEstimatesQueryDomainService,
                                                    IDirectCostEstimateCalculationResultsQueryDomainService costEstimateCalculationResultsQueryDomainService,
                                                    IEscalationItemResultsRepository escalationItemResultsRepository,
                                                    ICashFlowScenarioQueryDomainService cashFlowScenarioQueryDomainService,
                                                    IProjectRepository projectRepository)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _costScheduleDtoDomainService = costScheduleDtoDomainService;
            _spreadGroupsRepository = spreadGroupsRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _questionDefineDtoDomainService = questionDefineDtoDomainService;
            _managedDefinesDtoDomainService = managedDefinesDtoDomainService;
            _resourceScheduleRepository = resourceScheduleRepository;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
            _costEstimateCalculationResultsQueryDomainService = costEstimateCalculationResultsQueryDomainService;
            _escalationItemResultsRepository = escalationItemResultsRepository;
            _cashFlowScenarioQueryDomainService = cashFlowScenarioQueryDomainService;
            _projectRepository = projectRepository;
        }

        /// <summary>
        /// Gets the Direct Cost schedule based on a specific project id.
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public DirectCostScheduleAggregateDto GetDirectCostSchedule(Guid projectId)
        {
            var schedule = _directCostScheduleRepository.GetForRead(projectId);
            var scheduleItems = schedule.ItemsById.Values;
            // A set removes repeated ids, so three items pointing at two estimates produce a set
            // of two ids and the batch fetch asks for each estimate once.
            var estimateIds = scheduleItems.Select(i => i.CostEstimateId).ToHashSet();

            // One batch call returns estimates keyed by id, so the mapping below does dictionary
            // lookups instead of a query per item.
            var costEstimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(projectId, estimateIds);

            // GetValueOrDefault gives the default value when an item's estimate is not in the
            // returned map, so the DTO factory must cope with items that have no estimate.
            var entityScheduleItems = scheduleItems.Select(i => _costScheduleDtoDomainService.CreateDirectScheduleItemEntityDto(i, costEstimatesById.GetValueOrDefault(i.CostEstimateId)))
                                                   .ToList();

            // Items appear in the order the ItemsById values enumerate; no sorting is applied.
            var aggDto = new DirectCostScheduleAggregateDto { Id = schedule.Id, Items = entityScheduleItems };

            return aggDto;
        }

        /// <summary>
        /// Gets the Direct Cost schedule based on a specific project id for data relay service
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public DataRelayDirectCostScheduleAggregateDto GetDataRelayDirectCostSchedule(Guid projectId)
        {
            // The schedule, resource schedule and calculation results are three separate
            // aggregates loaded by the same project id; the results are matched to schedule items
            // by item id below.
            var schedule = _directCostScheduleRepository.GetForRead(projectId);
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
            var calculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);

            var scheduleItems = schedule.ItemsById.Values;
            var resultsById = calculationResults.ItemsById;

            // This is the "Name" of the UserColumn. We need the name not the actual value.
            var userValuesByUserColumnId = _projectRepository.GetForRead(projectId).ProjectUserColumns.ScheduleUserColumns
                                                             .ToDictionaryWithCapacity(k => k.Id, v => v.Name);

            // The whole id-to-name map is handed to every item DTO, so the factory resolves
            // resource names itself.
            var resourcesById = resourceSchedule.GetResourceNamesById();

            var estimateIds = schedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();

            var costEstimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(projectId, estimateIds);

            // Each item receives its estimate and its calculation result, and either is the
            // default value when missing, so items not yet calculated still produce a DTO.
            var dataRelayScheduleItems = scheduleItems.Select(item => _costScheduleDtoDomainService.CreateDataRelayDirectCostScheduleItemDto(item,
                                                                 costEstimatesById.GetValueOrDefault(item.CostEstimateId),
                                                                 resultsById.GetValueOrDefault(item.Id), resourcesById))
                                                      .ToList();

            // The user column map is project-wide and attached once to the aggregate rather than
            // to each item.
            var aggDto = new DataRelayDirectCostScheduleAggregateDto
                         {
                             Id = schedule.Id,
                             Items = dataRelayScheduleItems,
                             UserDefinedColumns = userValuesByUserColumnId
                         };

            return aggDto;
        }

        /// <summary>
        /// Finds the child items associated with a target ID.
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="targetItemId"></param>
        /// <returns></returns>
        public DirectCostScheduleAggregateDto GetDirectCostScheduleChildren(Guid projectId, Guid targetItemId)
        {
            var schedule = _directCostScheduleRepository.GetForRead(projectId);

            // FindChildItems returns every descendant of the target, not only its direct children,
            // and never the target itself.
            var childItems = FindChildItems(targetItemId, schedule.ItemsById.Values.ToArray());
            var estimateIds = schedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();

            var costEstimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(projectId, estimateIds);

            // The returned items keep the depth-first order produced by FindChildItems.
            var entityScheduleItems = childItems.Select(i => _costScheduleDtoDomainService.CreateDirectScheduleItemEntityDto(i, costEstimatesById.GetValueOrDefault(i.CostEstimateId)))
                                                .ToList();

            var aggDto = new DirectCostScheduleAggregateDto { Id = schedule.Id, Items = entityScheduleItems };

            return aggDto;
        }

        /// <summary>
        /// Finds the child items associated with a target ID.
        /// </summary>
        /// <param name="targetItemId"></param>
        /// <param name="scheduleItems"></param>
        /// <returns></returns>
        public static IEnumerable<IDirectCostScheduleItem> FindChildItems(Guid targetItemId, IDirectCostScheduleItem[] scheduleItems)
        {
            // Walks ParentId links depth-first: each direct child is added, then its whole
            // subtree, before the next sibling. For target T with children A and B, where A has
            // child C, the result is A, C, B. Each level rescans the full array. The links must
            // form a tree, because a cycle reachable from the target makes the recursion never
            // end.
            var children = new List<IDirectCostScheduleItem>();

            foreach(var item in scheduleItems.Where(i => i.ParentId == targetItemId))
            {
                children.Add(item);
                // The recursive call builds and returns its own list, which is appended here so
                // the subtree follows its root.
                children.AddRange(FindChildItems(item.Id, scheduleItems));
            }

            // A target with no children, or one not present in the array, yields an empty list
            // rather than an exception.
            return children;
        }

        /// <summary>
        /// Gets the Direct Cost schedule results based on a specific project id.
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public DirectCostScheduleResultsAggregateDto GetDirectCostScheduleResults(Guid projectId)
        {
            var schedule = _directCostScheduleRepository.GetForRead(projectId);
            var scheduleResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
            // This map runs from resource name to id, the reverse of the id-to-name map used by
            // the data relay method.
            var resourcesIdByName = resourceSchedule.GetResourceIdsByName();

            // Starts empty so that, when escalation is off or has no results, every item's
            // escalation lookup below returns the default value.
            var itemEscalationValueById = new Dictionary<Guid, IEscalationScheduleItemResult>();

            // Escalation results are read only when the project's cash flow scenario has
            // escalation enabled.
            if(_cashFlowScenarioQueryDomainService.IsEscalationEnabled(projectId))
            {
                var escResults = _escalationItemResultsRepository.GetForRead(projectId);

                // Guards against both a missing escalation aggregate and one with no items.
                if(escResults is not null && !escResults.ItemsById.IsNullOrEmpty())
                {
                    // The local dictionary is still empty here, so the copied entries cannot clash
                    // with existing keys.
                    itemEscalationValueById.AddRange(escResults.ItemsById);
                }
            }

            var scheduleItems = schedule.ItemsById.Values;
            var estimateIds = scheduleItems.Select(i => i.CostEstimateId).ToHashSet();

            var costEstimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(projectId, estimateIds);

            // Result items reference estimate calculation results by their own id, collected into
            // a set for one batch fetch.
            var resultCostEstimateIds = scheduleResults.ItemsById.Values.Select(i => i.CostEstimateCalculationResultId).ToHashSet();

            // Returns estimate calculation results keyed by id, so each lookup in the mapping
            // below is a dictionary access.
            var costEstimateResultsById = _costEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(projectId, resultCostEstimateIds);

            // The generic arguments select the result interface and the DTO type to build;
            // escalation is looked up by the result item's own Id and is the default value when
            // absent.
            var resultItems = scheduleResults.ItemsById.Values.Select(i => _costScheduleDtoDomainService.CreateResultDto<
                                                                                IDirectCostScheduleItemCalculationResult, DirectCostScheduleItemResultDto>(i,
                                                                                                                     costEstimatesById.GetValueOrDefault(i.CostEstimateCalculationResultId),
                                                                                                                     costEstimateResultsById.GetValueOrDefault(i.CostEstimateCalculationResultId),
                                                                                                                     resourcesIdByName,
                                                                                                                     itemEscalationValueById
                                                                                                                        .GetValueOrDefault(i.Id)))
                                                       .ToArray();

            // The aggregate Id is the calculation results' id, and the results dictionary is keyed
            // by each DTO's Id.
            var dto = new DirectCostScheduleResultsAggregateDto { Id = scheduleResults.Id, ResultsById = resultItems.ToDictionaryWithCapacity(k => k.Id) };

            return dto;
        }

        /// <summary>
        /// Gets the cost estimate associated with the direct cost schedule item.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public GetDirectCostScheduleItemCostEstimateResponse GetCostEstimate(RequestBase<GetDirectCostScheduleItemCostEstimateRequest> request)
        {
            // The project id comes from the request's current context; an item id that is not in
            // that project's schedule raises the not-found exception.
            if(!_directCostScheduleRepository.GetForRead(request.CurrentContext.ProjectId).ItemsById
                                             .TryGetValue(request.Request.ScheduleItemId, out var scheduleItem))
            {
                throw new DirectCostScheduleItemNotFoundException(request.Request.ScheduleItemId);
            }

            // The estimate is passed straight to CreateItemDto, which has a separate branch for a
            // null estimate.
            var estimate = _costEstimatesQueryDomainService.GetCostEstimate(request.CurrentContext.ProjectId,
                                                                               scheduleItem.CostEstimateId);

            var itemCostEstimateDto = CreateItemDto(scheduleItem, estimate, request.CurrentContext.ProjectId);

            return new GetDirectCostScheduleItemCostEstimateResponse { ScheduleItemCostEstimate = itemCostEstimateDto };
        }

        /// <summary>
        /// Creates a Cost Estimate DTO based on a direct cost schedule item and its associated Cost Estimate.
        /// </summary>
        /// <param name="scheduleItem"></param>
        /// <param name="costEstimate"></param>
        /// <param name="projectId"></param>
        /// <returns></returns>
        private CostScheduleCostEstimateDto CreateItemDto(ICostScheduleItem scheduleItem, ICostEstimate? costEstimate, Guid projectId)
        {
            // With no estimate, only the parent fields are filled and Id is Guid.Empty. For an
            // item with null Quantity and Duration 5, ParentQuantity becomes 0 and ParentDuration
            // 5.
            if(costEstimate is null)
            {
                return new CostScheduleCostEstimateDto
                       {
                           ParentId = scheduleItem.Id,
                           ParentCode = scheduleItem.ItemNumber,
                           ParentQuantity = scheduleItem.Quantity ?? 0,
                           ParentDuration = scheduleItem.Duration,
                           Id = Guid.Empty
                       };
            }

            // The conversion receives the same parent fields as the null branch, with a null
            // quantity again turned into 0.
            var scheduleCostEstimateDto =
                costEstimate.ToDto<CostScheduleCostEstimateDto>(scheduleItem.Id, scheduleItem.ItemNumber, scheduleItem.Quantity ?? 0, scheduleItem.Duration);

            // These properties are filled after the conversion; question and managed defines go
            // through their own DTO services, and managed defines also need the project id.
            scheduleCostEstimateDto.EstimateRepresents = costEstimate.EstimateRepresents;
            scheduleCostEstimateDto.QuestionDefines = _questionDefineDtoDomainService.ToDto(costEstimate.QuestionDefines);
            scheduleCostEstimateDto.ManagedDefines = _managedDefinesDtoDomainService.CreateDefinesListDto(projectId, costEstimate.ManagedDefines);

            return scheduleCostEstimateDto;
        }

        /// <summary>
        /// Gets the direct cost schedule with spread groups. This bundles great results sets
        /// into one call and result.
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public DirectCostScheduleWithSpreadGroupDto GetDirectCostScheduleWithSpreadGroups(Guid projectId)
        {
            var schedule = _directCostScheduleRepository.GetForRead(projectId);
            var scheduleItems = schedule.ItemsById.Values;
            // All spread groups of the project are loaded and passed together with every item to
            // the DTO service.
            var spreadGroups = _spreadGroupsRepository.GetForRead(projectId).Items;
            var estimateIds = scheduleItems.Select(i => i.CostEstimateId).ToHashSet();

            var costEstimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(projectId, estimateIds);

            // ToDtos combines items, spread groups and the estimate map in one call; the project
            // id is passed along with them.
            var items = _costScheduleDtoDomainService.ToDtos(scheduleItems,
                                                             spreadGroups,
                                                             costEstimatesById,
                                                             projectId).ToList();

            var aggDto = new DirectCostScheduleWithSpreadGroupDto { Id = schedule.Id, Items = items };

            return aggDto;
        }

        /// <summary>
        /// Gets the Spread Nomination Lock Record Id for the current Direct Cost Estimate
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public Guid GetSpreadNominationLockRecordId(Guid projectId)
        {
            // The whole schedule aggregate is loaded even though only its lock record id is
            // returned.
            var schedule = _directCostScheduleRepository.GetForRead(projectId);

            return schedule.SpreadNominationLockRecordId;
        }

        /// <summary>
        /// Gets the line totals from a direct cost schedule item estimate.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public GetDirectCostScheduleItemEstimateLineResultsResponse GetDirectCostScheduleItemEstimateLineTotals(
            RequestBase<GetDirectCostScheduleItemEstimateLineResultsRequest> request)
        {
            // The item is looked up in the calculation results, not in the schedule, so an item
            // without a computed result raises the result-not-found exception.
            var result = _directCostScheduleCalculationResultsRepository.GetForRead(request.CurrentContext.ProjectId);

            if(!result.ItemsById.TryGetValue(request.Request.ScheduleItemId, out var scheduleItemResult))
            {
                throw new DirectCostScheduleItemResultNotFoundException(request.Request.ScheduleItemId);
            }

            // The map starts empty, so the response always carries a non-null map, empty when
            // there is no estimate result or it has no lines.
            var dto = new CostEstimateLineResultsDto { LineResultsById = new Dictionary<Guid, CostEstimateLineResultDto>() };

            // The estimate result is fetched by the id stored on the item's calculation result.
            var estimateResult =
                _costEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResult(request.CurrentContext.ProjectId,
                                                                                                      scheduleItemResult.CostEstimateCalculationResultId);

            // A null estimate result or one with no lines leaves the map empty.
            if(estimateResult is not null && estimateResult.LineResults.Any())
            {
                // Lines are keyed by line id. ResourceQuantity falls back to CalculatedQuantity
                // when null: a null resource quantity with a calculated quantity of 12 gives 12,
                // while 4 and 12 give 4.
                dto.LineResultsById.AddRange(estimateResult.LineResults.ToDictionaryWithCapacity(k => k.Id,
                                                                                                 v =>
                                                                                                 {
                                                                                                     var resultDto = new CostEstimateLineResultDto
                                                                                                                     {
                                                                                                                         CostEstimateLineId = v.Id,
                                                                                                                         ResourceQuantity = v.ResourceQuantity ??
                                                                                                                             v.CalculatedQuantity,
                                                                                                                         EstimateLineTotal = v.Total,
                                                                                                                         IsDefineLine = v.IsDefineLine,
                                                                                                                         IsSummationLine = v.IsSummationLine,
                                                                                                                         ReferencedDefines = v.ReferencedDefines.ToDictionaryWithCapacity(i => i.Key,
                                                                                                                                                 i => new ReferencedDefineDto()
                                                                                                                                             )
                                                                                                                     };

                                                                                                     return resultDto;
                                                                                                 }));
            }

            // The response wraps the line results map without further processing.
            return new GetDirectCostScheduleItemEstimateLineResultsResponse { CostEstimateLineResults = dto };
        }

        /// <summary>
        /// Gets the estimates for the items in a direct cost schedule item.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public GetDirectCostScheduleCostEstimatesResponse GetItemCostEstimates(RequestBase<GetDirectCostScheduleCostEstimatesRequest> request)
        {
            // The project id is read from the request body here, unlike the other request methods,
            // which use the current context.
            var projectId = request.Request.ProjectId;

            // Items with a null Quantity are dropped entirely, so they get no entry in the
            // response and the null-to-zero quantity rule in CreateItemDto never applies to this
            // path.
            var scheduleItems = _directCostScheduleRepository.GetForRead(projectId).ItemsById.Values
                                                             .Where(i => i.Quantity != null)
                                                             .ToArray();

            var estimateIds = scheduleItems.Select(i => i.CostEstimateId).ToHashSet();

            var costEstimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(projectId, estimateIds);

            var estimatesByItemId = new Dictionary<Guid, CostScheduleCostEstimateDto>();

            // Every remaining item gets an entry; one whose estimate was not returned gets the
            // placeholder DTO with Id Guid.Empty.
            foreach(var item in scheduleItems)
            {
                // Item ids come from the schedule's dictionary keys, so each assignment sets a
                // distinct entry.
                estimatesByItemId[item.Id] = CreateItemDto(item, costEstimatesById.GetValueOrDefault(item.CostEstimateId), projectId);
            }

            return new GetDirectCostScheduleCostEstimatesResponse
                   {
                       ScheduelItemCostEstimates = new ScheduleCostEstimatesDto { CostEstimateByItemId = estimatesByItemId }
                   };
        }

        /// <summary>
        /// Gets the schedule details for a single direct cost schedule.
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public CostScheduleDetailsDto GetScheduleDetails(Guid projectId)
        {
            var schedule = _directCostScheduleRepository.GetForRead(projectId);

            // Counts every item in the schedule map, at any depth of the parent hierarchy.
            return new CostScheduleDetailsDto
                   {
                       ItemCount = schedule.ItemsById.Count
                   };
        }

        /// <summary>
        /// Gets all of the question defines for a direct cost schedule item estimate.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public GetQuestionDefinesForScheduleEstimateResponse GetQuestionDefines(RequestBase<GetQuestionDefinesForScheduleEstimateRequest> request)
        {
            // Same lookup as GetCostEstimate: the project id comes from the request context and a
            // missing item raises the not-found exception.
            if(!_directCostScheduleRepository.GetForRead(request.CurrentContext.ProjectId).ItemsById
                                             .TryGetValue(request.Request.ScheduleItemId, out var scheduleItem))
            {
                throw new DirectCostScheduleItemNotFoundException(request.Request.ScheduleItemId);
            }

            var estimate = _costEstimatesQueryDomainService.GetCostEstimate(request.CurrentContext.ProjectId,
                                                                                scheduleItem.CostEstimateId);

            // Uses the same question define conversion as CreateItemDto, so both responses present
            // defines in the same form.
            return new GetQuestionDefinesForScheduleEstimateResponse { QuestionDefines = _questionDefineDtoDomainService.ToDto(estimate.QuestionDefines) };
        }

        /// <summary>
        /// Gets all of the managed defines for a specific direct cost schedule item.
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="scheduleItemId"></param>
        /// <returns></returns>
        public ManagedDefineListDto GetManagedDefines(Guid projectId, Guid scheduleItemId)
        {
            // The project and item ids are passed directly rather than in a request wrapper; a
            // missing item raises the not-found exception.
            if(!_directCostScheduleRepository.GetForRead(projectId).ItemsById.TryGetValue(scheduleItemId, out var scheduleItem))
            {
                throw new DirectCostScheduleItemNotFoundException(scheduleItemId);
            }

            var estimate = _costEstimatesQueryDomainService.GetCostEstimate(projectId,
                                                                               scheduleItem.CostEstimateId);

            // Uses the same managed define conversion as CreateItemDto, so both responses present
            // managed defines in the same form.
            return _managedDefinesDtoDomainService.CreateDefinesListDto(projectId, estimate.ManagedDefines);
        }
    }
}
