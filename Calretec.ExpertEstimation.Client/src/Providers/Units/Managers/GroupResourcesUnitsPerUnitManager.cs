/*
 * Tracks the units named inside the UnitsPerUnit entries of group-type resources, loaded from the
 * server's ResourceUnitsPerUnitUnits or rebuilt from local resources. It reports the
 * GroupResources section, the same one as GroupResourcesUnitsManager, so ManagesUnitsFor returns
 * true for both on that section.
 */
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Units;
using Calretec.ExpertEstimation.Dtos.Units;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Providers.Units.Managers;

public class GroupResourcesUnitsPerUnitManager : UnitsManagerBase, IResourceUnitsManager
{
    private readonly IResourceProvider _resourceProvider;

    protected override UnitsSection UnitSection => UnitsSection.GroupResources;

    public GroupResourcesUnitsPerUnitManager(IResourceProvider resourceProvider)
    {
        _resourceProvider = resourceProvider;
    }

    protected override void LoadSpecificUnits(UnitsInfoDto unitsInfoDto)
    {
        LoadUnitsInternal(unitsInfoDto.ResourceUnitsPerUnitUnits.ToArray());
    }

    protected override void ReloadLocallyKnownUnitsInternal()
    {
        var resources = _resourceProvider.GetLocalResources();

        if (resources == null)
        {
            return;
        }
        
        // Each qualifying resource's per-unit entries are flattened into one set; one resource
        // with entries "h" and "day" and another with "h" give {"h", "day"}, and blank entry units
        // are skipped.
        var newUnits = resources.Where(r => r.UnitsPerUnit.Any() 
                                            && r.ResourceType == ResourceType.Group)
                                .SelectMany(r => r.UnitsPerUnit
                                                  .Where(u => u.Unit.IsNotNullOrWhiteSpace())
                                                  .Select(u => u.Unit))
                                .ToHashSet();
        
        if (!UnitsHaveChanged(newUnits))
        {
            return;
        }

        ClearUnitsInternal();
        LoadUnitsInternal(newUnits);
    }
}
