/*
 * Reads the server policies configuration from the repository and copies it into new DTOs. The
 * Enforce flags are copied directly, and each unit policy becomes a ServerPoliciesUnitDto carrying
 * the same availability flags.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ServerPoliciesConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.ServerPolicies;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services
{
	public class ServerPoliciesConfigurationDomainService : DomainService, IServerPoliciesConfigurationDomainService
	{
		private readonly IServerPoliciesConfigurationRepository _serverPoliciesConfigurationRepository;

		public ServerPoliciesConfigurationDomainService(IServerPoliciesConfigurationRepository serverPoliciesConfigurationRepository)
		{
			_serverPoliciesConfigurationRepository = serverPoliciesConfigurationRepository;
		}

		/// <summary>
		/// Builds a fresh DTO on every call and keeps no copy in this service.
		/// </summary>
		public ServerPoliciesConfigurationDto GetServerPolicyConfiguration()
		{
			// A null configuration is tolerated: every Enforce flag then falls back to false
			// through the ?? operators.
			var serverConfiguration = _serverPoliciesConfigurationRepository.GetConfiguration();
			// Units is null rather than empty when the configuration or its UnitPolicies is null,
			// because the ?. chain stops before Select and ToList. Otherwise ToList creates one
			// DTO per unit policy right away, in source order.
			return new ServerPoliciesConfigurationDto
			{
				UnitsConfiguration = new ServerPoliciesUnitsConfigurationDto
				{
					EnforceDirectScheduleServerUnitPolicies = serverConfiguration?.UnitsConfiguration.EnforceDirectScheduleServerUnitPolicies ?? false,
					EnforceOverheadScheduleServerUnitPolicies = serverConfiguration?.UnitsConfiguration.EnforceOverheadScheduleServerUnitPolicies ?? false,
					EnforceBaseResourceServerUnitPolicies = serverConfiguration?.UnitsConfiguration.EnforceBaseResourceServerUnitPolicies ?? false,
					EnforceGroupResourceServerUnitPolicies = serverConfiguration?.UnitsConfiguration.EnforceGroupResourceServerUnitPolicies ?? false,
					EnforceMatricesServerUnitPolicies = serverConfiguration?.UnitsConfiguration.EnforceMatricesServerUnitPolicies ?? false,
					EnforceCodesServerUnitPolicies = serverConfiguration?.UnitsConfiguration.EnforceCodesServerUnitPolicies ?? false,
					EnforceTakeOffServerUnitPolicies = serverConfiguration?.UnitsConfiguration.EnforceTakeOffServerUnitPolicies ?? false,
					Units = serverConfiguration
						?.UnitsConfiguration
						?.UnitPolicies
						?.Select(u => new ServerPoliciesUnitDto
						{
							UnitName = u.UnitName,
							AvailableToDirectCost = u.AvailableToDirectCost,
							AvailableToOverheadCost = u.AvailableToOverheadCost,
							AvailableToBaseResources = u.AvailableToBaseResources,
							AvailableToGroupResources = u.AvailableToGroupResources,
							AvailableToCodes = u.AvailableToCodes,
							AvailableToMatrices = u.AvailableToMatrices,
							AvailableToTakeOff = u.AvailableToTakeOff
						}).ToList()
				}
			};
		}

	}
}
