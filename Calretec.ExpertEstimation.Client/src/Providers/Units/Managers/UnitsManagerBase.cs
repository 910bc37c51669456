/*
 * Supplies the shared unit set that each section-specific manager fills, with one lock around
 * reads, adds and clears. Subclasses decide where units come from; their reloads call
 * UnitsHaveChanged, then ClearUnitsInternal and LoadUnitsInternal only when the set differs.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Units;
using Calretec.ExpertEstimation.Dtos.Units;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Providers.Units.Managers;

public abstract class UnitsManagerBase : IUnitsManager
{
    private readonly ISet<string> _units = new HashSet<string>();
    private readonly object _accessLock = new();
    
    protected abstract void LoadSpecificUnits(UnitsInfoDto unitsInfoDto);
    protected abstract void ReloadLocallyKnownUnitsInternal();
    protected abstract UnitsSection UnitSection { get; }
    
    public string[] Units
    {
        get
        {
            lock (_accessLock)
            {
                // Returns a copy, so callers can enumerate it while the set is being reloaded.
                return _units.ToArray();
            }
        }
    }
    
    public void LoadUnits(UnitsInfoDto unitsInfoDto)
    {
        LoadSpecificUnits(unitsInfoDto);
    }

    public void ClearUnits()
    {
        ClearUnitsInternal();
    }

    public void ReloadLocallyKnownUnits()
    {
        ReloadLocallyKnownUnitsInternal();
    }

    public bool ManagesUnitsFor(UnitsSection unitSection)
    {
        return UnitSection == unitSection;
    }

    /// <summary>
    /// Compares by count first and then by symmetric difference: current {m, kg} and new {kg, m2}
    /// have equal counts but leave {m, m2}, so the result is true; two empty sets give false.
    /// </summary>
    protected bool UnitsHaveChanged(HashSet<string> newUnits)
    {
        if (newUnits.Count == 0 && _units.Count == 0)
        {
            return false;
        }

        if (newUnits.Count != _units.Count)
        {
            return true;
        }

        ISet<string> currentUnits = null;

        lock (_accessLock)
        {
            currentUnits = _units.ToHashSet();
        }

        currentUnits.SymmetricExceptWith(newUnits);
        return currentUnits.Any();
    }

    protected void LoadUnitsInternal(IEnumerable<string> units)
    {
        lock (_accessLock)
        {
            // Adds without removing, so a call on a non-empty set merges rather than replaces.
            _units.AddRange(units);
        }
    }

    protected virtual void ClearUnitsInternal()
    {
        lock (_accessLock)
        {
            _units.Clear();
        }
    }
}
