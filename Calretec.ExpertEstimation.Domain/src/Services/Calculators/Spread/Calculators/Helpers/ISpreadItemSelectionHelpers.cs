/*
 * Declares three queries that return arrays of item Guids that are valid for spreading. One
 * returns all such items, one those in any spread group, and one those in a single given group.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Helpers
{
    public interface ISpreadItemSelectionHelpers
    {
        Guid[] GetValidSpreadItemIds(ISpreadCalculatorContext context);
        Guid[] GetValidItemIdsAssignedToSpreadGroups(ISpreadCalculatorContext context);
        Guid[] GetValidItemIdsAssignedToASpreadGroups(ISpreadCalculatorContext context, ISpreadGroup spreadGroup);
    }
}
