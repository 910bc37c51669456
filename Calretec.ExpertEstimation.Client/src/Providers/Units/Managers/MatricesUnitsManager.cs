/*
 * Tracks the units assigned to matrices for the Matrices section, loaded from the server's
 * MatricesUnits or rebuilt from every matrix the provider returns.
 */
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Units;
using Calretec.ExpertEstimation.Dtos.Units;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Providers.Units.Managers;

public class MatricesUnitsManager : UnitsManagerBase
{
    private readonly IMatrixProvider _matrixProvider;

    protected override UnitsSection UnitSection => UnitsSection.Matrices;

    public MatricesUnitsManager(IMatrixProvider matrixProvider)
    {
        _matrixProvider = matrixProvider;
    }

    protected override void LoadSpecificUnits(UnitsInfoDto unitsInfoDto)
    {
        LoadUnitsInternal(unitsInfoDto.MatricesUnits.ToArray());
    }

    protected override void ReloadLocallyKnownUnitsInternal()
    {
        var matrices = _matrixProvider.GetAllMatrices().ToArrayEx("Matrices Bindable Collection (MatrixUnitUpdated)");
        // Unlike the schedule managers, a null or empty matrix list returns before any clear, so
        // previously held units are kept when no matrices are returned.
        if (matrices.IsNullOrEmpty())
        {
            return;
        }
        
        var newUnits = matrices.Select(m => m.Unit).Where(u => u.IsNotNullOrWhiteSpace()).ToHashSet();
        
        if (!UnitsHaveChanged(newUnits))
        {
            return;
        }
        
        ClearUnitsInternal();
        LoadUnitsInternal(newUnits);
    }
}
