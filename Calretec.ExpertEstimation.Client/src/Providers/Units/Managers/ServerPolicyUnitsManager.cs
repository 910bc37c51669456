/*
 * Holds, per units section, the unit names a server policy allows, rebuilt from a
 * ServerPoliciesUnitsConfigurationDto. LoadUnits replaces the whole map and adds an entry only for
 * sections whose enforce flag is set, each built by AddUnitsFromDto with that section's
 * availability selector. Callers use IsPolicyEnforcedForSection to tell an enforced section from
 * one without a policy, and GetUnits for the allowed names. Unlike the UnitsManagerBase managers,
 * this class takes no lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Units;
using Calretec.ExpertEstimation.Dtos.ServerPolicies;

namespace Calretec.ExpertEstimation.Client.Providers.Units.Managers;

public class ServerPolicyUnitsManager
{
    /// <summary>
    /// A section is a key only while its policy is enforced; its value may still be empty.
    /// </summary>
    private readonly Dictionary<UnitsSection, IReadOnlyCollection<string>> _units = new();

    /// <summary>
    /// After this, no section counts as enforced and GetUnits returns an empty array for each.
    /// </summary>
    [SuppressMessage("ReSharper", "ObjectCreationAsStatement")]
    public void ClearUnits()
    {
        _units.Clear();
    }

    public IEnumerable<string> GetUnits(UnitsSection unitsSection)
    {
        if (!_units.TryGetValue(key: unitsSection, out var value))
        {
            // Sections without a policy yield an empty sequence rather than null, so an empty
            // result alone cannot tell "not enforced" from "enforced with no allowed units".
            return Array.Empty<string>();
        }

        return value;
    }

    public bool IsPolicyEnforcedForSection(UnitsSection unitsSection)
    {
        return _units.ContainsKey(unitsSection);
    }

    public void LoadUnits(ServerPoliciesUnitsConfigurationDto policyUnits)
    {
        // Clearing first means a section whose flag was turned off since the last load drops out
        // of the map.
        _units.Clear();

        if (policyUnits.EnforceBaseResourceServerUnitPolicies)
        {
            AddUnitsFromDto(dictionary: _units, 
                            section: UnitsSection.BaseResources, 
                            policyUnits: policyUnits, 
                            selector: unit => unit.AvailableToBaseResources);
        }

        if (policyUnits.EnforceGroupResourceServerUnitPolicies)
        {
            AddUnitsFromDto(dictionary: _units,
                            section: UnitsSection.GroupResources,
                            policyUnits: policyUnits,
                            selector: unit => unit.AvailableToGroupResources);
        }

        if (policyUnits.EnforceDirectScheduleServerUnitPolicies)
        {
            AddUnitsFromDto(dictionary: _units,
                            section: UnitsSection.DirectCostSchedule,
                            policyUnits: policyUnits,
                            selector: unit => unit.AvailableToDirectCost);
        }

        if (policyUnits.EnforceOverheadScheduleServerUnitPolicies)
        {
            AddUnitsFromDto(dictionary: _units,
                            section: UnitsSection.OverheadCostSchedule,
                            policyUnits: policyUnits,
                            selector: unit => unit.AvailableToOverheadCost);
        }

        if (policyUnits.EnforceCodesServerUnitPolicies)
        {
            AddUnitsFromDto(dictionary: _units,
                            section: UnitsSection.Codes,
                            policyUnits: policyUnits,
                            selector: unit => unit.AvailableToCodes);
        }

        if (policyUnits.EnforceMatricesServerUnitPolicies)
        {
            AddUnitsFromDto(dictionary: _units,
                            section: UnitsSection.Matrices,
                            policyUnits: policyUnits,
                            selector: unit => unit.AvailableToMatrices);
        }

        if (policyUnits.EnforceTakeOffServerUnitPolicies)
        {
            AddUnitsFromDto(dictionary: _units,
                            section: UnitsSection.TakeOff,
                            policyUnits: policyUnits,
                            selector: unit => unit.AvailableToTakeOff);
        }
    }

    private static void AddUnitsFromDto(IDictionary<UnitsSection, IReadOnlyCollection<string>> dictionary, 
                                       UnitsSection section, 
                                       ServerPoliciesUnitsConfigurationDto policyUnits,
                                       Func<ServerPoliciesUnitDto, bool> selector)
    {
        // Filters by the section's flag, removes case-insensitive duplicates keeping the first
        // spelling, then sorts; names "m", "M", "kg" become ["kg", "m"].
        dictionary[section] = policyUnits.Units
                                         .Where(selector)
                                         .Select(unit => unit.UnitName)
                                         .Distinct(StringComparer.CurrentCultureIgnoreCase)
                                         .OrderBy(item => item)
                                         .ToArray();
    }
}
