/*
 * Tracks the units of group-type resources for the GroupResources section. Units come either from
 * the server's ResourceUnits or from the provider's local resources, and both land in the base
 * class's set.
 */
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Units;
using Calretec.ExpertEstimation.Dtos.Units;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Providers.Units.Managers;

public class GroupResourcesUnitsManager : UnitsManagerBase, IResourceUnitsManager
{
    private readonly IResourceProvider _resourceProvider;

    protected override UnitsSection UnitSection => UnitsSection.GroupResources;

    public GroupResourcesUnitsManager(IResourceProvider resourceProvider)
    {
        _resourceProvider = resourceProvider;
    }

    protected override void LoadSpecificUnits(UnitsInfoDto unitsInfoDto)
    {
        LoadUnitsInternal(unitsInfoDto.ResourceUnits.ToArray());
    }

    protected override void ReloadLocallyKnownUnitsInternal()
    {
        var resources = _resourceProvider.GetLocalResources();

        // A null resource list leaves the current units untouched, whereas an empty list carries
        // on and ends up clearing them.
        if (resources == null)
        {
            return;
        }
        
        // Only resources whose ResourceType is Group and whose unit is not blank contribute; other
        // resource types are ignored here.
        var newUnits = resources.Where(r => r.Unit.IsNotNullOrWhiteSpace() 
                                            && r.ResourceType == ResourceType.Group)
                                .Select(r => r.Unit)
                                .ToHashSet();
        
        if (!UnitsHaveChanged(newUnits))
        {
            return;
        }
        
        ClearUnitsInternal();
        LoadUnitsInternal(newUnits);
    }
}
