/*
 * Contract for the state a spread calculation over direct cost schedule items reads and writes. It
 * holds variables, items prepared for spread calculation, and spread results keyed by line id.
 */
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts
{
    public interface IDirectCostScheduleSpreadCalculationContext : ICalculationContextBase
    {
        Variables Variables { get; }

        IDictionary<Guid, IDirectScheduleItemForSpreadCalculations> ItemsById { get; }

        IDictionary<Guid, IDirectCostScheduleItemSpreadResult> AllLineSpreadResultsById { get; }

        IList<string> Actions { get; set; }
        /// <summary>
        /// Only a getter here, whereas the direct and overhead contexts also let this map be set.
        /// </summary>
        IDictionary<string, Dictionary<Guid, string>> UserColumnValues { get; }
    }
}
