/*
 * Describes a spread group item that is also a direct schedule item, and exposes its group's cost
 * schedule as item calculator contexts.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    public interface ISpreadGroupSpreadItem : IDirectScheduleItemForSpreadCalculations, IScheduleItemForSpreadCalculations
    {
        IEnumerable<IDirectCostSpreadItemCalculatorContext> GroupCostSchedule { get; }
    }
}
