/*
 * Gives access to the server configuration held by the repository, and lists the policy
 * definitions found by reflecting over the assembly that declares IPolicyDefinition.
 */
using System.Linq;
using System.Reflection;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ServerConfigurationAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.ProjectPolicies;
using Calretec.ExpertEstimation.Policies;

namespace Calretec.ExpertEstimation.Domain.Services
{
	public class ServerConfigurationDomainService : DomainService, IServerConfigurationDomainService
	{
		private readonly IServerConfigurationRepository _serverConfigurationRepository;

		public ServerConfigurationDomainService(IServerConfigurationRepository serverConfigurationRepository)
		{
			_serverConfigurationRepository = serverConfigurationRepository;
		}

		public ServerConfiguration GetServerConfiguration()
		{
			return _serverConfigurationRepository.GetConfiguration();
		}

		/// <summary>
		/// Takes every class in that assembly assignable to IPolicyDefinition, abstract ones
		/// included since IsClass is true for them. It reads each class's PolicyDefinitionAttribute
		/// and turns its Id and PolicyName into one DTO per class found.
		/// </summary>
		public PolicyDefinitionDto[] GetServerPolicyDefinitions()
		{
			var interfaceType = typeof(IPolicyDefinition);
			PolicyDefinitionAttribute[] objDefinitions = interfaceType.Assembly.GetTypes()
									  .Where(t => interfaceType.IsAssignableFrom(t) && t.IsClass)
									  .Select(t => t.GetCustomAttribute<PolicyDefinitionAttribute>()).ToArray();

			return objDefinitions.Select(a => new PolicyDefinitionDto { PolicyDefinitionId = a.Id, PolicyName = a.PolicyName}).ToArray();
		}
	}
}
