/*
 * Answers read-only queries over a project's overhead cost schedule by turning stored schedule
 * items, their linked cost estimates, calculation results, resource names and escalation results
 * into DTOs. Most methods load the schedule with GetForRead and collect the distinct
 * CostEstimateId values of its items into a set. They fetch those estimates in one batched call,
 * then pass each item with its estimate, or null when none came back, to the cost schedule DTO
 * service. Single-item requests look the item up by id and throw a not-found exception when it is
 * absent. Nothing is cached between calls; every call reads again through the injected
 * repositories and services.
 */
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Exceptions.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using SerilogMetrics;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    /// <summary>
    /// Query-side domain service for the overhead cost schedule; it only reads repositories and
    /// other query services and never writes.
    /// </summary>
    public class OverheadCostScheduleQueryDomainService : DomainService, IOverheadCostScheduleQueryDomainService
    {
        private readonly IProjectRepository _projectRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly ICostScheduleDtoDomainService _costScheduleDtoDomainService;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly IQuestionDefineDtoDomainService _questionDefineDtoDomainService;
        private readonly IManagedDefinesDtoDomainService _managedDefineDtoDomainService;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IOverheadCostEstimatesQueryDomainService _costEstimatesQueryDomainService;
        private readonly IOverheadCostEstimateCalculationResultsQueryDomainService _costEstimateCalculationResultsQueryDomainService;
        private readonly IEscalationItemResultsRepository _escalationItemResultsRepository;
        private readonly ICashFlowScenarioQueryDomainService _cashFlowScenarioQueryDomainService;

        /// <summary>
        /// Stores each injected repository and service for use by the query methods; nothing is
        /// loaded here.
        /// </summary>
        public OverheadCostScheduleQueryDomainService(IOverheadCostScheduleRepository overheadCostScheduleRepository,
            ICostScheduleDtoDomainService costScheduleDtoDomainService,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            IQuestionDefineDtoDomainService questionDefineDtoDomainService,
            IManagedDefinesDtoDomainService managedDefineDtoDomainService,
            IResourceScheduleRepository resourceScheduleRepository,
            IOverheadCostEstimatesQueryDomainService costEstimatesQueryDomainService,
            IOverheadCostEstimateCalculationResultsQueryDomainService costEstimateCalculationResultsQueryDomainService,
            IEscalationItemResultsRepository escalationItemResultsRepository,
            ICashFlowScenarioQueryDomainService cashFlowScenarioQueryDomainService,
            IProjectRepository projectRepository)
        {
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _costScheduleDtoDomainService = costScheduleDtoDomainService;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _questionDefineDtoDomainService = questionDefineDtoDomainService;
            _managedDefineDtoDomainService = managedDefineDtoDomainService;
            _resourceScheduleRepository = resourceScheduleRepository;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
            _costEstimateCalculationResultsQueryDomainService = costEstimateCalculationResultsQueryDomainService;
            _escalationItemResultsRepository = escalationItemResultsRepository;
            _cashFlowScenarioQueryDomainService = cashFlowScenarioQueryDomainService;
            _projectRepository = projectRepository;
        }

        /// <summary>
        /// Builds an entity DTO for every item in the project's schedule, each paired with its cost
        /// estimate.
        /// </summary>
        public OverheadCostScheduleAggregateDto GetOverheadCostSchedule(Guid projectId)
        {
            var read = _overheadCostScheduleRepository.GetForRead(projectId);
            var scheduleitems = read.ItemsById.Values;
            // A set is used so an estimate shared by several items is requested only once in the
            // batch lookup.
            var estimateIds = scheduleitems
                .Select(i => i.CostEstimateId)
                .ToHashSet();
            var estimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(projectId, estimateIds);

            // GetValueOrDefault yields null for an item whose estimate is not in the returned map,
            // so CreateEntityDto must accept a missing estimate.
            var itemDtos = scheduleitems.Select(i=>_costScheduleDtoDomainService.CreateEntityDto<IOverheadCostScheduleItem, OverheadCostScheduleItemEntityDto>(i, estimatesById.GetValueOrDefault(i.CostEstimateId))).ToList();

            return new OverheadCostScheduleAggregateDto
            {
                Id = read.Id,
                Items = itemDtos
            };
        }

        /// <summary>
        /// Builds the data relay view of the schedule, combining schedule items, their estimates,
        /// their calculation results, resource names and the project's schedule user columns.
        /// </summary>
        public DataRelayOverheadCostScheduleAggregateDto GetDataRelayOverheadCostSchedule(Guid projectId)
        {
            var schedule = _overheadCostScheduleRepository.GetForRead(projectId);
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
            var results = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId);
            // Maps each schedule user column id to its display name so the relay DTO can label
            // user-defined values.
            var userDefinedColumns = _projectRepository.GetForRead(projectId).ProjectUserColumns.ScheduleUserColumns.ToDictionaryWithCapacity(k => k.Id, v => v.Name);
            // Resource names keyed by id let item DTOs show a name for items that reference a
            // resource.
            var resourceNamesById = resourceSchedule.GetResourceNamesById();

            var estimateIds = schedule.ItemsById.Values
                .Select(i => i.CostEstimateId)
                .ToHashSet();
            var estimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(projectId, estimateIds);
            // An item is kept if it has a ResourceId, or if it has a Quantity and its estimate was
            // found and has at least one line. For example, an item without a resource, with
            // Quantity 5 and an estimate with no lines, is dropped, while an item with a
            // ResourceId but no Quantity is kept. Items that have no calculation result yet get
            // null from results.ItemsById.
            var itemDtos = 
                schedule.ItemsById.Values.Where(item=>item.ResourceId.HasValue||(item.Quantity.HasValue && estimatesById.ContainsKey(item.CostEstimateId) && estimatesById[item.CostEstimateId].Lines.Any())).Select(i => _costScheduleDtoDomainService.CreateDataRelayOverheadCostScheduleItemDto(i, estimatesById.GetValueOrDefault(i.CostEstimateId), results.ItemsById.GetValueOrDefault(i.Id),resourceNamesById) )
                 .ToList();

            return new DataRelayOverheadCostScheduleAggregateDto
            {
                Id = schedule.Id,
                Items = itemDtos,
                UserDefinedColumns = userDefinedColumns
            };
        }

        /// <summary>
        /// Returns entity DTOs for every descendant of the target item, not only its direct
        /// children; the target item itself is not included.
        /// </summary>
        public OverheadCostScheduleAggregateDto GetOverheadCostScheduleChildren(Guid projectId, Guid targetItemId)
        {
            var read = _overheadCostScheduleRepository.GetForRead(projectId);
            var scheduleitems = read.ItemsById.Values;
            var estimateIds = scheduleitems
                .Select(i => i.CostEstimateId)
                .ToHashSet();
            // Estimates are fetched for every item in the schedule, although only the descendants
            // found below are converted.
            var estimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(projectId, estimateIds);
            // ToArray gives FindChildItems a fixed array that it rescans at each level of the
            // recursion.
            var childScheduleItems = FindChildItems(targetItemId, scheduleitems.ToArray());

            var itemDtos = childScheduleItems
                .Select(i => _costScheduleDtoDomainService.CreateEntityDto<IOverheadCostScheduleItem, OverheadCostScheduleItemEntityDto>(i, estimatesById.GetValueOrDefault(i.CostEstimateId)))
                .ToList();

            return new OverheadCostScheduleAggregateDto
            {
                Id = read.Id,
                Items = itemDtos
            };
        }

        /// <summary>
        /// Builds result DTOs for every calculated schedule item, adding estimate data, estimate
        /// calculation results, resource ids by name and escalation values when escalation is on.
        /// </summary>
        public OverheadCostScheduleResultsAggregateDto GetOverheadCostScheduleResults(Guid projectId)
        {

            // Despite its name, this variable holds the overhead cost schedule itself; its items
            // supply the estimate ids used below.
            var estimates = _overheadCostScheduleRepository.GetForRead(projectId);
            var read = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
            var resultItems = read.ItemsById.Values;
            var resourcesIdByName = resourceSchedule.GetResourceIdsByName();

            // Stays empty when escalation is disabled or has no stored results, so each item's
            // escalation lookup below then yields null.
            var itemEscalationValueById = new Dictionary<Guid, IEscalationScheduleItemResult>();
            if (_cashFlowScenarioQueryDomainService.IsEscalationEnabled(projectId))
            {
                var result = _escalationItemResultsRepository.GetForRead(projectId);
                // Copies the stored escalation results into the local map keyed by schedule item
                // id.
                if (!result.ItemsById.IsNullOrEmpty()) itemEscalationValueById.AddRange(result.ItemsById);
            }
            var csitemEstimateIds = estimates.ItemsById.Values.Select(i => i.CostEstimateId)
                .ToHashSet();
            var csitemEstimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(projectId, csitemEstimateIds);
            // Collects the distinct estimate calculation result ids referenced by the result items
            // so they can be fetched in a single batched call.
            var itemEstimateResultIds = resultItems.Select(i => i.CostEstimateCalculationResultId)
                .ToHashSet();
            var itemEstimateResultsById =
                _costEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResultsById(projectId,
                    itemEstimateResultIds);

            // Each item's calculation result id is used as the key into both lookup maps; its own
            // id selects its escalation value, which is null when none exists.
            var itemDtos = resultItems
                .Select(i => _costScheduleDtoDomainService.CreateResultDto<IOverheadCostScheduleItemCalculationResult, OverheadCostScheduleItemResultDto>(i,
                    csitemEstimatesById.GetValueOrDefault(i.CostEstimateCalculationResultId),
                    itemEstimateResultsById.GetValueOrDefault(i.CostEstimateCalculationResultId),
                    resourcesIdByName,
                    itemEscalationValueById.GetValueOrDefault(i.Id)))
                .ToArray();

            return new OverheadCostScheduleResultsAggregateDto
            {
                Id = read.Id,
                ResultsById = itemDtos.ToDictionaryWithCapacity(k => k.Id)
            };
        }

        /// <summary>
        /// Returns the cost estimate of a single schedule item, framed with that item's id, number,
        /// quantity and duration.
        /// </summary>
        public GetOverheadCostScheduleItemCostEstimateResponse GetCostEstimate(RequestBase<GetOverheadCostScheduleItemCostEstimateRequest> request)
        {
            var schedule = _overheadCostScheduleRepository.GetForRead(request.CurrentContext.ProjectId);

            // An unknown schedule item id is reported as a not-found exception rather than an
            // empty response.
            if (!schedule.ItemsById.TryGetValue(request.Request.ScheduleItemId, out var scheduleItem))
            {
                throw new OverheadCostScheduleItemNotFoundException(request.Request.ScheduleItemId);
            }

            var costEstimate = _costEstimatesQueryDomainService.GetCostEstimate(request.CurrentContext.ProjectId, scheduleItem.CostEstimateId);
            // CreateItemDto also handles a null estimate by returning a placeholder.
            var scheduleCostEstimate = CreateItemDto(scheduleItem, costEstimate, request.CurrentContext.ProjectId);

            return new GetOverheadCostScheduleItemCostEstimateResponse
            {
                ScheduleItemCostEstimate = scheduleCostEstimate
            };            
        }

        /// <summary>
        /// When the estimate is null, the result is a placeholder carrying only the parent item's
        /// data, with Id set to Guid.Empty and a null Quantity turned into 0. Otherwise the
        /// estimate is converted with the item's values as parent data, and a null Quantity is
        /// passed through unchanged. Its representation, question defines and managed defines are
        /// then added.
        /// </summary>
        private CostScheduleCostEstimateDto CreateItemDto(IOverheadCostScheduleItem scheduleItem, IUpdatableCostEstimate costEstimate, Guid projectId)
        {
            if (costEstimate == null)
            {
                return new CostScheduleCostEstimateDto
                {
                    ParentId = scheduleItem.Id,
                    ParentCode = scheduleItem.ItemNumber,
                    ParentQuantity = scheduleItem.Quantity??0,
                    ParentDuration = scheduleItem.Duration,
                    Id = Guid.Empty
                };
            }
            var scheduleCostEstimate = costEstimate.ToDto<CostScheduleCostEstimateDto>(scheduleItem.Id, scheduleItem.ItemNumber, scheduleItem.Quantity, scheduleItem.Duration);
            scheduleCostEstimate.EstimateRepresents = costEstimate.EstimateRepresents;
            scheduleCostEstimate.QuestionDefines = _questionDefineDtoDomainService.ToDto(costEstimate.QuestionDefines);
            // Managed defines are resolved per project, which is why the project id is passed down
            // to this helper.
            scheduleCostEstimate.ManagedDefines = _managedDefineDtoDomainService.CreateDefinesListDto(projectId, costEstimate.ManagedDefines);
            return scheduleCostEstimate;
        }

        /// <summary>
        /// Returns only the question defines of the estimate linked to one schedule item; an
        /// unknown item id throws.
        /// </summary>
        public GetQuestionDefinesForScheduleEstimateResponse GetQuestionDefines(RequestBase<GetQuestionDefinesForScheduleEstimateRequest> request)
        {
            var schedule = _overheadCostScheduleRepository.GetForRead(request.CurrentContext.ProjectId);

            if(!schedule.ItemsById.TryGetValue(request.Request.ScheduleItemId, out var scheduleItem))
            {
                throw new OverheadCostScheduleItemNotFoundException(request.Request.ScheduleItemId);
            }

            var costEstimate = _costEstimatesQueryDomainService.GetCostEstimate(request.CurrentContext.ProjectId, scheduleItem.CostEstimateId);

            return new GetQuestionDefinesForScheduleEstimateResponse
            {
                QuestionDefines = _questionDefineDtoDomainService.ToDto(costEstimate.QuestionDefines)
            };
        }

        /// <summary>
        /// Returns per-line results of the estimate calculation behind one schedule item's
        /// calculation result; an item with no stored result throws.
        /// </summary>
        public GetOverheadCostScheduleItemEstimateLineResultsResponse GetOverheadCostScheduleItemEstimateLineTotals(RequestBase<GetOverheadCostScheduleItemEstimateLineResultsRequest> request)
        {
            var results = _overheadCostScheduleCalculationResultsRepository.GetForRead(request.CurrentContext.ProjectId);

            if (!results.ItemsById.TryGetValue(request.Request.ScheduleItemId, out var scheduleItemResult))
            {
                throw new OverheadCostScheduleItemResultNotFoundException(request.Request.ScheduleItemId);
            }

            // The response always carries a line dictionary, which stays empty when there is
            // nothing to report.
            var lineResultsDto = new CostEstimateLineResultsDto
            {
                LineResultsById = new Dictionary<Guid, CostEstimateLineResultDto>()
            };

            var costEstimateResults = _costEstimateCalculationResultsQueryDomainService.GetCostEstimateCalculationResult(request.CurrentContext.ProjectId, scheduleItemResult.CostEstimateCalculationResultId);
            // Lines are added only when the calculation result exists and has at least one line;
            // otherwise the empty dictionary is returned.
            if (costEstimateResults != null && costEstimateResults.LineResults.Any())
            {
                lineResultsDto.LineResultsById.AddRange(costEstimateResults.LineResults.ToDictionaryWithCapacity(k => k.Id, v =>
                {
                    return new CostEstimateLineResultDto
                    {
                        CostEstimateLineId = v.Id,
                        ResourceQuantity = v.ResourceQuantity ?? v.CalculatedQuantity,
                        EstimateLineTotal = v.Total,
                        IsDefineLine = v.IsDefineLine,
                        IsSummationLine = v.IsSummationLine,
                         ReferencedDefines = v.ReferencedDefines.ToDictionaryWithCapacity(i=>i.Key,i=>new ReferencedDefineDto{

                         })
                    };
                }));
            }
            return new GetOverheadCostScheduleItemEstimateLineResultsResponse { CostEstimateLineResults = lineResultsDto };
        }

        /// <summary>
        /// Returns an estimate DTO for each schedule item that has a Quantity, keyed by schedule
        /// item id.
        /// </summary>
        public GetOverheadCostScheduleCostEstimatesResponse GetItemCostEstimates(RequestBase<GetOverheadCostScheduleCostEstimatesRequest> request)
        {
            // The project id comes from the request body here, whereas the other request-based
            // methods use the current context.
            var projectId = request.Request.ProjectId;

            // Items without a Quantity are left out entirely, so they have no entry in the
            // response map.
            var scheduleItems = _overheadCostScheduleRepository.GetForRead(projectId)
                .ItemsById.Values.Where(i => i.Quantity.HasValue).ToArray();

            var estimateIds = scheduleItems
                .Select(i => i.CostEstimateId).ToHashSet();
            var estimatesById = _costEstimatesQueryDomainService.GetCostEstimatesById(projectId, estimateIds);

            var scheduleCostEstimatesById = new Dictionary<Guid, CostScheduleCostEstimateDto>();
            foreach (var scheduleItem in scheduleItems)
            {
                // Every remaining item gets an entry; a placeholder with Id Guid.Empty is stored
                // when its estimate was not found.
                scheduleCostEstimatesById[scheduleItem.Id] = CreateItemDto(scheduleItem,
                    estimatesById.GetValueOrDefault(scheduleItem.CostEstimateId), projectId);
            }
            return new GetOverheadCostScheduleCostEstimatesResponse
            {
                ScheduleCostEstimates = new ScheduleCostEstimatesDto
                {
                    CostEstimateByItemId = scheduleCostEstimatesById
                }
            };
        }

        /// <summary>
        /// Resolves the managed defines of the estimate linked to one schedule item; an unknown
        /// item id throws.
        /// </summary>
        public ManagedDefineListDto GetManagedDefines(Guid projectId, Guid scheduleItemId)
        {
            var schedule = _overheadCostScheduleRepository.GetForRead(projectId);

            if (!schedule.ItemsById.TryGetValue(scheduleItemId, out var scheduleItem))
            {
                throw new OverheadCostScheduleItemNotFoundException(scheduleItemId);
            }

            var costEstimate = _costEstimatesQueryDomainService.GetCostEstimate(projectId, scheduleItem.CostEstimateId);

            return _managedDefineDtoDomainService.CreateDefinesListDto(projectId,costEstimate.ManagedDefines);
        }

        /// <summary>
        /// Reports only the number of items in the project's schedule.
        /// </summary>
        public CostScheduleDetailsDto GetScheduleDetails(Guid projectId)
        {
            var schedule = _overheadCostScheduleRepository.GetForRead(projectId);

            return new CostScheduleDetailsDto
            {
                ItemCount = schedule.ItemsById.Count
            };
        }

        /// <summary>
        /// Collects all descendants of the target item depth-first, so each child is followed
        /// directly by its own descendants before the next sibling is listed. Each level scans the
        /// whole array for items whose ParentId matches. For example, with A as the parent of B and
        /// C, and B as the parent of D, searching from A gives B, D, C.
        /// </summary>
        public static IEnumerable<IOverheadCostScheduleItem> FindChildItems(Guid targetItemId,IOverheadCostScheduleItem[] scheduleItems)
        {
            var foundChildItems = new List<IOverheadCostScheduleItem>();
            foreach (var item in scheduleItems.Where(i=>i.ParentId == targetItemId))
            {
                foundChildItems.Add(item);
                foundChildItems.AddRange(FindChildItems(item.Id,scheduleItems));
            }

            return foundChildItems;

        }
    }
}
