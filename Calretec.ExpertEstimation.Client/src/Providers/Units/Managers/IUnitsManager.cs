/*
 * Holds a Units array that can be loaded from a UnitsInfoDto, cleared, or reloaded from locally
 * known units, and reports which UnitsSection it covers.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Units;
using Calretec.ExpertEstimation.Dtos.Units;

namespace Calretec.ExpertEstimation.Client.Providers.Units.Managers;

public interface IUnitsManager
{
  string[] Units { get; }

  void LoadUnits(UnitsInfoDto unitsInfoDto);
  void ClearUnits();
  void ReloadLocallyKnownUnits();
  bool ManagesUnitsFor(UnitsSection unitSection);
}
