/*
 * Declares a swappable tax calculation for one direct cost schedule item. It takes the item's
 * spread result, its calculation result and the tax settings, and returns void, so its output goes
 * into the objects passed in.
 */
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators
{
    public interface ISpreadCalculatorTaxGeneratorStrategy
    {
        void CalculateTax(IDirectCostScheduleItemSpreadResult spreadResult, IDirectCostScheduleItemCalculationResult calculationResult, TaxInformationDto taxInformation);
    }
}
