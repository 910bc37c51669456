/*
 * Builds a cost-flow report for the project's active cash-flow scenario. GetCostFlow reads
 * scenarios, project settings, resource schedule results and cash-flow results from their
 * repositories. It then selects the scenario's calendar and its Activity-type entries, passes
 * these through a context object to the cost-flow calculator, and maps the calculator's results
 * into DTOs. Early exits return an empty results list, and only a missing active scenario adds an
 * error message.
 */
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CostFlow;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Analysis.CostFlow;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis {
    internal class CostFlowAnalysisDomainService : DomainService, ICostFlowAnalysisDomainService {

        #region Constructor

        private readonly IProjectRepository _projectRepository;

        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;

        private readonly ICashFlowResultsRepository _cashFlowResultsRepository;

        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;

        private readonly ICostFlowCalculator _costFlowCalculator;

        public CostFlowAnalysisDomainService(IProjectRepository projectRepository,
            ICashFlowScenariosRepository cashFlowScenariosRepository,
            ICashFlowResultsRepository cashFlowResultsRepository,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            ICostFlowCalculator costFlowCalculator
            ) {
            _projectRepository = projectRepository;
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
            _cashFlowResultsRepository = cashFlowResultsRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _costFlowCalculator = costFlowCalculator;
        }

        #endregion

        #region ICostFlowAnalysisDomainService implementation

        public CostFlowResponse GetCostFlow(RequestBase<CostFlowRequest> request) {
            System.Guid projectId = request.CurrentContext.ProjectId;

            CashFlowScenarios cashFlowScenarios = _cashFlowScenariosRepository.GetForRead(projectId, false);
            // If several scenarios are flagged active, the first in list order wins and the rest
            // are ignored.
            CashFlowScenario activeScenario = cashFlowScenarios.Scenarios.FirstOrDefault(s => s.IsActive);

            //build response
            CostFlowResponse response = new CostFlowResponse {
                CostFlowResult = new CostFlowDto {
                    Results = new List<CostFlowResultDto>()
                }
            };
            // The response is built before any check so that every return path carries a non-null
            // Results list. A missing active scenario is the only case reported as an error, and
            // its message gets a fresh Guid.
            if(activeScenario == null) {
                response.ErrorMessages = new List<ResponseMessage> { new ResponseMessage(System.Guid.NewGuid(), "No Active Scenario exists in the project") };
                return response;
            }

            Project project = _projectRepository.GetForRead(projectId, false);
            ResourceScheduleCalculationResults resourceScheduleCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId, false);
            // Single throws unless exactly one calendar in the project's cash-flow settings has
            // the scenario's CalendarId. Both a missing id and a duplicated id fail here.
            global::Calretec.ExpertEstimation.Interfaces.ICalendar calendar = project.CashFlowSettings.Calendars.Single(c => c.Id == activeScenario.ScenarioOptions.CalendarId);
            // Only entries with ActivityType.Activity are kept from the flattened scenario.
            // ToArray materialises the query once, so the None() check and the calculator see the
            // same items without re-running it.
            var timeSliceActivities = activeScenario.Flatten().Where(a => a.ActivityType == ActivityType.Activity).ToArray();
            // With no such activities, calculation is skipped and the empty list is returned
            // without an error message.
            if(timeSliceActivities.None()) {
                return response;
            }

            CashFlowResults cashFlowResults = _cashFlowResultsRepository.GetForRead(projectId, false);
            // A null or empty ItemsById also ends early with an empty list. The resource results
            // are not checked this way and are passed on as they are.
            if(cashFlowResults.ItemsById.IsNullOrEmpty()) {
                return response;
            }

            IDictionary<System.Guid, global::Calretec.ExpertEstimation.Interfaces.IResourceCalculationResult> resourceResultsById = resourceScheduleCalculationResults.ItemsById;
            // Only the dictionary's values reach the calculator, so the daily results are handed
            // over without their keys.
            IEnumerable<CostFlowDailyResultCalculationModel> results = CalculateCodeSetResults(activeScenario, timeSliceActivities, calendar, resourceResultsById, cashFlowResults.ItemsById.Values);

            // Each calculation model is copied field by field into a DTO. ToList replaces the
            // empty list set up at the start.
            response.CostFlowResult.Results = results
                .Select(dr => new CostFlowResultDto {
                    ActivityName = dr.ActivityName,
                    ActivityId = dr.ActivityId,
                    PeriodEndDate = dr.PeriodEndDate,
                    PeriodNumber = dr.PeriodNumber,
                    TotalCost = dr.TotalCost,
                    UnitQuantities = dr.UnitQuantities,
                    CodeId = dr.CodeId,
                })
                .ToList();

            return response;
        }

        /// <summary>
        /// The inputs are wrapped in a CostFlowCalculatorContext, which the calculator fills in
        /// place. Results is read from that same context only after Calculate returns, so the order
        /// of these calls matters.
        /// </summary>
        private IEnumerable<CostFlowDailyResultCalculationModel> CalculateCodeSetResults(CashFlowScenario activeScenario, Calretec.ExpertEstimation.Interfaces.IActivity[] activities, Calretec.ExpertEstimation.Interfaces.ICalendar calendar, IDictionary<System.Guid, Calretec.ExpertEstimation.Interfaces.IResourceCalculationResult> resourceResultsById, ICollection<ICashFlowScenarioDailyResult> dailyResults) {
            var context = new CostFlowCalculatorContext(activeScenario, activities, calendar, resourceResultsById, dailyResults);
            _costFlowCalculator.Calculate(context);
            return context.Results;
        }
        #endregion

    }
}
