/*
 * Holds the managed defines for one version hash. The constructor rejects a null list DTO, keeps
 * its VersionHash and builds one ManagedDefineDataModel per DTO through the injected factory.
 * UpdateManagedDefines replaces the whole list, while VersionHash never changes after
 * construction.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ManagedDefines;

public class ManagedDefinesDataModel : IManagedDefinesDataModel
{
    private readonly ManagedDefineDataModel.Factory _managedDefineDataModelFactory;

    public ManagedDefinesDataModel(ManagedDefineDataModel.Factory dataModelFactory,
        ManagedDefineListDto managedDefineListDto)
    {
        if (managedDefineListDto == null)
        {
            throw new ExpertEstimationException("Managed Defines Data Model must be built from an existing Managed Defines data source.");
        }
        // The factory is stored before UpdateManagedDefines runs, because that call uses it.
        _managedDefineDataModelFactory = dataModelFactory;
        VersionHash = managedDefineListDto.VersionHash;
        UpdateManagedDefines(managedDefineListDto.ManagedDefines);
    }

    public IEnumerable<IManagedDefine> Defines { get; private set; }

    public void UpdateManagedDefines(IEnumerable<ManagedDefineDto> defineDtos)
    {
        // Null or empty input gives an empty array, so Defines is never null after construction.
        // Otherwise ToArray runs the factory once per DTO immediately, rather than lazily on each
        // enumeration.
        var defines = defineDtos.IsNullOrEmpty()
            ? new ManagedDefineDataModel[] { }
            : defineDtos.Select(d => _managedDefineDataModelFactory(d)).ToArray();

        Defines = defines;
    }
    
    public int VersionHash { get; }

    /// <summary>
    /// Delegate type for building the whole list model from a list DTO, and the element factory is
    /// supplied separately.
    /// </summary>
    public delegate ManagedDefinesDataModel Factory(ManagedDefineListDto managedDefineListDto);
}
