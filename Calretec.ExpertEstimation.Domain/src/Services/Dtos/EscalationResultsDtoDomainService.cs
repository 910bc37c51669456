/*
 * Builds the escalation schedule result DTO for a project. Escalation item results are loaded
 * first, and if none exist the DTO comes back marked as not calculated before anything else is
 * read. Otherwise resource calculation results and both cost schedules are loaded, resource
 * results are indexed by id, and building the per-item DTOs is handed to the direct and overhead
 * item services. Both services receive the same full set of escalation item results and the same
 * resource lookup.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Analysis.EscalationAnalysis;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    /// <summary>
    /// All repository reads here pass false as the second argument. For the direct cost schedule
    /// repository that argument is the do-not-cache flag, so cached data may be used.
    /// </summary>
    public class EscalationResultsDtoDomainService : DomainService, IEscalationResultsDtoDomainService
    {
        private readonly IEscalationItemResultsRepository _escalationItemResultsRepository;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly ICostScheduleItemEscalationResultsDtoDomainService<Domain.Entities.DirectCostScheduleAggregate.IDirectCostScheduleItem> _directCostScheduleItemEscalationResultsDtoDomainService;
        private readonly ICostScheduleItemEscalationResultsDtoDomainService<Domain.Entities.OverheadCostScheduleAggregate.IOverheadCostScheduleItem> _overheadCostScheduleItemEscalationResultsDtoDomainService;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        public EscalationResultsDtoDomainService(
            IEscalationItemResultsRepository escalationItemResultsRepository,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            ICostScheduleItemEscalationResultsDtoDomainService<Domain.Entities.DirectCostScheduleAggregate.IDirectCostScheduleItem> directCostScheduleItemEscalationResultsDtoDomainService,
            ICostScheduleItemEscalationResultsDtoDomainService<Domain.Entities.OverheadCostScheduleAggregate.IOverheadCostScheduleItem> overheadCostScheduleItemEscalationResultsDtoDomainService,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository)
        {
            _escalationItemResultsRepository = escalationItemResultsRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _directCostScheduleItemEscalationResultsDtoDomainService = directCostScheduleItemEscalationResultsDtoDomainService;
            _overheadCostScheduleItemEscalationResultsDtoDomainService = overheadCostScheduleItemEscalationResultsDtoDomainService;
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _overheadCostScheduleItemEscalationResultsDtoDomainService = overheadCostScheduleItemEscalationResultsDtoDomainService;
        }

        public EscalationScheduleCalculationResultDto ToDto(Guid projectId)
        {
            // A null result is the only case that returns early with
            // HasEscalationCalculationBeenPerformed explicitly set to false.
            var escalationItemResults = _escalationItemResultsRepository.GetForRead(projectId, false);
            if (escalationItemResults == null)
            {
                return new EscalationScheduleCalculationResultDto
                {
                    HasEscalationCalculationBeenPerformed = false
                };
            }

            var resourceCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId, false);
            var directCostScheduleItems = _directCostScheduleRepository.GetForRead(projectId, false).ItemsById.Values;
            var overheadCostScheduleItems = _overheadCostScheduleRepository.GetForRead(projectId, false).ItemsById.Values;

            // Each value is cast to IResourceCalculationResultSummary so the dictionary has the
            // value type that both item services take.
            var resourceCalculationResultsById = resourceCalculationResults.ItemsById.Values
                .ToDictionaryWithCapacity(k => k.Id, v => (IResourceCalculationResultSummary)v);
            
            var scheduleResult = new EscalationScheduleCalculationResultDto();

            // When there are no escalation item results and no cash flow scenario, the DTO is
            // returned without setting the flag or either item list. It only counts as performed
            // if it has items or a scenario id.
            if (escalationItemResults.ItemsById.IsNullOrEmpty() && escalationItemResults.CashFlowScenarioId == null)
            {
                return scheduleResult;
            }
            
            scheduleResult.HasEscalationCalculationBeenPerformed = true;
            
            // Each service gets its own schedule's items but the full, unfiltered escalation item
            // results. ToList materialises each sequence before it is stored on the DTO.
            scheduleResult.DirectCostScheduleItems = _directCostScheduleItemEscalationResultsDtoDomainService.ToDtos(projectId, directCostScheduleItems, escalationItemResults.ItemsById.Values, resourceCalculationResultsById).ToList();
            scheduleResult.OverheadCostScheduleItems = _overheadCostScheduleItemEscalationResultsDtoDomainService.ToDtos(projectId, overheadCostScheduleItems, escalationItemResults.ItemsById.Values, resourceCalculationResultsById).ToList();

            return scheduleResult;
        }
    }
}
