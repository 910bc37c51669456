/*
 * Tracks the units used by direct cost schedule items for the DirectCostSchedule section. Units
 * come either from the server DTO or from the provider's current items, and both land in the base
 * class's shared set.
 */
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Units;
using Calretec.ExpertEstimation.Dtos.Units;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Providers.Units.Managers;

public class DirectCostScheduleItemsUnitsManager : UnitsManagerBase
{
    private readonly IDirectCostScheduleProvider _directCostScheduleProvider;

    protected override UnitsSection UnitSection => UnitsSection.DirectCostSchedule;

    public DirectCostScheduleItemsUnitsManager(IDirectCostScheduleProvider directCostScheduleProvider)
    {
        _directCostScheduleProvider = directCostScheduleProvider;
    }

    protected override void LoadSpecificUnits(UnitsInfoDto unitsInfoDto)
    {
        LoadUnitsInternal(unitsInfoDto.DirectCostScheduleUnits.ToArray());
    }

    protected override void ReloadLocallyKnownUnitsInternal()
    {
        // Blank units are dropped and repeats collapse, so items with units "m", "m" and "" give
        // {"m"}.
        var newUnits = _directCostScheduleProvider.Items
                                                  .Where(i => i.Unit.IsNotNullOrWhiteSpace())
                                                  .Select(i => i.Unit)
                                                  .ToHashSet();
        
        if (!UnitsHaveChanged(newUnits))
        {
            return;
        }
        
        // Clear before load because LoadUnitsInternal only adds; otherwise units that no item uses
        // any more would remain.
        ClearUnitsInternal();
        LoadUnitsInternal(newUnits);
    }
}
