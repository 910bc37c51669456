/*
 * Declares one step that calculates tax for the items held in a SpreadCalculatorContext. It
 * returns nothing, so any result has to land in that context.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators
{
    public interface ISpreadCalculatorTaxGenerator
    {
        void CalculateTaxForItems(SpreadCalculatorContext context);
    }
}
