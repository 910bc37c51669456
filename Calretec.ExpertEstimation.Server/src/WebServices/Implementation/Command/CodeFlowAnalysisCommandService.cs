/*
 * Answers code-flow analysis requests for the current project, but only once no calculation that
 * feeds the analysis is still scheduled. GetCodeFlow first asks IsCalculationPending. If something
 * is pending, it starts the scheduled work through InvokeCalculations and returns an empty result
 * marked as calculating. Otherwise it fetches the analysis for the requested code set and maps it
 * to a response. Both helpers read the project id from the current context and query the
 * calculation domain service afresh on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Analysis;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Analysis.CodeFlow;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public class CodeFlowAnalysisCommandService : CommandServiceBase, ICodeFlowAnalysisCommandService
    {
        private readonly ICodeFlowAnalysisDomainService _codeFlowAnalysisDomainService;
        private readonly ICodeFlowDtoDomainService _codeFlowDtoDomainService;
        private readonly ICalculationDomainService _calculationDomainService;
        private readonly ICashFlowScenarioQueryDomainService _cashFlowScenarioQueryDomainService;
        private readonly ICurrentContext _currentContext;

        public CodeFlowAnalysisCommandService(Func<IUnitOfWork> unitOfWorkFactory, ICurrentContext currentContext, ICodeFlowAnalysisDomainService codeFlowAnalysisDomainService, ICodeFlowDtoDomainService codeFlowDtoDomainService, ICalculationDomainService calculationDomainService,ICashFlowScenarioQueryDomainService cashFlowScenarioQueryDomainService, ILockManager lockManager)
            : base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
            _codeFlowAnalysisDomainService = codeFlowAnalysisDomainService;
            _codeFlowDtoDomainService = codeFlowDtoDomainService;
            _calculationDomainService = calculationDomainService;
            _cashFlowScenarioQueryDomainService = cashFlowScenarioQueryDomainService;
        }
        public GetCodeFlowResponse GetCodeFlow(GetCodeFlowRequest request)
        {
            if (IsCalculationPending(request.ConfigurationDto.CodeSetId))
            {
                InvokeCalculations(request.ConfigurationDto.CodeSetId);
                // The pending branch returns the same response type as the normal branch, with
                // Results set to an empty list rather than left unset, so callers can read it in
                // either case.
                return new GetCodeFlowResponse { CodeFlowDto = new CodeFlowDto { IsCalculating = true, Results = new List<CodeFlowCodeResultDto>() } };
            }
            var codeflowResult = _codeFlowAnalysisDomainService.GetCodeFlowAnalysisForCodeSet(_currentContext.ProjectId, request.ConfigurationDto);
            return _codeFlowDtoDomainService.ToResponse(codeflowResult);
        }

        /// <summary>
        /// A calculation counts as pending when CashFlow or CodeFlow is scheduled for the project.
        /// With a code set, CodeAllocation or CashFlowResourceUsage scheduled for that set's id
        /// also counts; with no code set, any scheduled CashFlowResourceUsage counts. For example,
        /// a null code set with only CashFlowResourceUsage scheduled gives true. The same schedule
        /// with a code set gives true only if that usage calculation is scheduled for that set's
        /// id.
        /// </summary>
        private bool IsCalculationPending(Guid? codeSetId)
        {
            var currentCalculations = _calculationDomainService.GetScheduledCalculationTypes(_currentContext.ProjectId);
            var isCalculationPending = currentCalculations.Contains(ScheduledCalculationType.CashFlow) || currentCalculations.Contains(ScheduledCalculationType.CodeFlow);

            if (codeSetId.HasValue)
            {
                // The || chain short-circuits. The per-code-set queries run only when no
                // project-wide CashFlow or CodeFlow is scheduled, and the second query runs only
                // when the first returns false.
                isCalculationPending =
                    isCalculationPending ||
                    _calculationDomainService.HasScheduledCalculation(_currentContext.ProjectId,
                        new HasScheduledCalculationsRequest()
                        {
                            ProjectId = _currentContext.ProjectId,
                            CalculationType = ScheduledCalculationType.CodeAllocation,
                            Id = codeSetId.Value
                        }).Result
                    || _calculationDomainService.HasScheduledCalculation(_currentContext.ProjectId,
                        new HasScheduledCalculationsRequest()
                        {
                            CalculationType = ScheduledCalculationType.CashFlowResourceUsage,
                            ProjectId = _currentContext.ProjectId,
                            Id = codeSetId.Value
                        }).Result;
            }
            else
            {
                isCalculationPending = isCalculationPending || currentCalculations.Contains(ScheduledCalculationType.CashFlowResourceUsage);
            }

            return isCalculationPending;
        }

        /// <summary>
        /// Builds the calculations to start, in this order: CodeAllocation for the code set if one
        /// is scheduled for it; CodeFlow if it is scheduled and escalation is disabled for the
        /// project; CashFlow if it is scheduled; then CashFlowResourceUsage. The last one is always
        /// added and is scoped to the code set when one is given. For a null code set with only
        /// CashFlow scheduled, the list is CashFlow followed by project-wide CashFlowResourceUsage.
        /// </summary>
        private void InvokeCalculations(Guid? codeSetId)
        {
            var calculationsToRun = new List<CalculationDto>();

            var existingCalculationTypes = _calculationDomainService.GetScheduledCalculationTypes(_currentContext.ProjectId);

            if (codeSetId.HasValue)
            {
                if (_calculationDomainService.HasScheduledCalculation(_currentContext.ProjectId,
                    new HasScheduledCalculationsRequest()
                    {
                        CalculationType = ScheduledCalculationType.CodeAllocation,
                        Id = codeSetId.Value
                    }).Result)
                {
                    calculationsToRun.Add(new CalculationDto(ScheduledCalculationType.CodeAllocation, new List<Guid> { codeSetId.Value }));
                }
            }
            if (!_cashFlowScenarioQueryDomainService.IsEscalationEnabled(_currentContext.ProjectId) && existingCalculationTypes.Contains(ScheduledCalculationType.CodeFlow))
            {
                calculationsToRun.Add(new CalculationDto(ScheduledCalculationType.CodeFlow));
            }
            if (existingCalculationTypes.Contains(ScheduledCalculationType.CashFlow))
            {
                calculationsToRun.Add(new CalculationDto(ScheduledCalculationType.CashFlow));
            }

            calculationsToRun.Add(codeSetId.HasValue?
              new CalculationDto(ScheduledCalculationType.CashFlowResourceUsage, new List<Guid> { codeSetId.Value }) :
              new CalculationDto(ScheduledCalculationType.CashFlowResourceUsage));

            // Only this final call runs through ExecuteWork from the base class, which is built
            // with the unit-of-work factory and lock manager; the schedule queries above are not
            // wrapped.
            ExecuteWork(() => _calculationDomainService.InvokeCalculations(_currentContext.ProjectId, calculationsToRun.ToArray()));
        }
    }
}
