/*
 * Lists the units known to the project, all resource units and the units allowed in a given
 * UnitsSection, and reports whether a unit policy applies to that section.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Units;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.Providers.Units;

public interface IUnitsProvider : IProjectModelDataProvider
{
  IEnumerable<string> Units { get; }
  IEnumerable<string> AllResourceUnits { get; }
  IEnumerable<string> GetUnitsAvailableInArea(UnitsSection section);
  bool IsPolicyEnforcedForSection(UnitsSection unitsSection);
}
