/*
 * Copies the server's unit policy settings from a DTO into a model the client can change. Seven
 * flags each say whether server unit policies are enforced for one area, and each unit in the DTO
 * is wrapped in a ServerPoliciesUnitDataModel.
 */
using System.Linq;
using static Calretec.ExpertEstimation.Extensions.ReadonlyCollectionExtension;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ServerPolicies;

public class UnitsServerPoliciesConfigurationModel
{
	/// <summary>
	/// unitsDto must not be null. Its values are copied once, so later changes to this model are
	/// not written back to the DTO.
	/// </summary>
	public UnitsServerPoliciesConfigurationModel(Dtos.ServerPolicies.ServerPoliciesUnitsConfigurationDto unitsDto)
	{
		EnforceDirectScheduleServerUnitPolicies = unitsDto.EnforceDirectScheduleServerUnitPolicies;
		EnforceOverheadScheduleServerUnitPolicies = unitsDto.EnforceOverheadScheduleServerUnitPolicies;
		EnforceBaseResourceServerUnitPolicies = unitsDto.EnforceBaseResourceServerUnitPolicies;
		EnforceGroupResourceServerUnitPolicies = unitsDto.EnforceGroupResourceServerUnitPolicies;
		EnforceMatricesServerUnitPolicies = unitsDto.EnforceMatricesServerUnitPolicies;
		EnforceCodesServerUnitPolicies = unitsDto.EnforceCodesServerUnitPolicies;
		EnforceTakeOffServerUnitPolicies = unitsDto.EnforceTakeOffServerUnitPolicies;
		// A null or empty unit list becomes an empty array, so Units is not null after
		// construction.
		Units = unitsDto.Units.IsNullOrEmpty() ? [] : unitsDto.Units.Select(u => new ServerPoliciesUnitDataModel(u)).ToArray();
	}

	public ServerPoliciesUnitDataModel[] Units { get; set; }

	public bool EnforceDirectScheduleServerUnitPolicies { get; set; }

	public bool EnforceOverheadScheduleServerUnitPolicies { get; set; }

	public bool EnforceBaseResourceServerUnitPolicies { get; set; }

	public bool EnforceGroupResourceServerUnitPolicies { get; set; }

	public bool EnforceMatricesServerUnitPolicies { get; set; }

	public bool EnforceCodesServerUnitPolicies { get; set; }

	public bool EnforceTakeOffServerUnitPolicies { get; set; }
}
