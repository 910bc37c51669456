/*
 * Tracks the units used by overhead cost schedule items for the OverheadCostSchedule section,
 * loaded from the server DTO or rebuilt from the provider's items, in the same way as the direct
 * cost schedule manager.
 */
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Units;
using Calretec.ExpertEstimation.Dtos.Units;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Providers.Units.Managers;

public class OverheadCostScheduleItemsUnitsManager : UnitsManagerBase
{
    private readonly IOverheadCostScheduleProvider _overheadCostScheduleProvider;

    protected override UnitsSection UnitSection => UnitsSection.OverheadCostSchedule;

    public OverheadCostScheduleItemsUnitsManager(IOverheadCostScheduleProvider overheadCostScheduleProvider)
    {
        _overheadCostScheduleProvider = overheadCostScheduleProvider;
    }

    /// <summary>
    /// Adds the server's units to the current set without clearing it, so callers wanting a
    /// replacement must clear first.
    /// </summary>
    protected override void LoadSpecificUnits(UnitsInfoDto unitsInfoDto)
    {
        LoadUnitsInternal(unitsInfoDto.OverheadCostScheduleUnits.ToArray());
    }

    protected override void ReloadLocallyKnownUnitsInternal()
    {
        var newUnits = _overheadCostScheduleProvider.Items
                                                    .Where(i => i.Unit.IsNotNullOrWhiteSpace())
                                                    .Select(i => i.Unit)
                                                    .ToHashSet();
        
        if (!UnitsHaveChanged(newUnits))
        {
            return;
        }
        
        // Replacement is clear-then-add; if the provider now has no items with units, the set ends
        // up empty.
        ClearUnitsInternal();
        LoadUnitsInternal(newUnits);
    }
}
