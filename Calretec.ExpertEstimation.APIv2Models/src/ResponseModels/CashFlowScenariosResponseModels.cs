/*
 * Describes cash flow scenarios, one model per scenario with optional start and finish dates and
 * its settings held as plain strings. An outer model wraps them in a list.
 */
using System;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class CashFlowScenarioResponseModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsActive { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? FinishDate { get; set; }

        public string ActivitySource { get; set; }

        public string CalculationMethod { get; set; }

        public string PeriodLength { get; set; }
    }

    public class CashFlowScenariosResponseModel : EntityResponseModel
    {
        private CashFlowScenarioResponseModel[] _scenarios;

        public CashFlowScenarioResponseModel[] Scenarios
        {
            // When nothing has been set, Scenarios reads as a new empty array, never null.
            get => _scenarios ?? new CashFlowScenarioResponseModel[0];
            set => _scenarios = value;
        }
    }
}
