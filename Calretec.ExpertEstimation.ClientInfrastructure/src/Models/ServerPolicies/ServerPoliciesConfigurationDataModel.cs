/*
 * Wraps a server policies configuration DTO for the client by turning its units configuration into
 * a UnitsServerPoliciesConfigurationModel once, when constructed.
 */
using Calretec.ExpertEstimation.Dtos.ServerPolicies;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ServerPolicies;

public class ServerPoliciesConfigurationDataModel
{
   public ServerPoliciesConfigurationDataModel(
      ServerPoliciesConfigurationDto configurationDto)
   {
      UnitsConfiguration = new UnitsServerPoliciesConfigurationModel(configurationDto.UnitsConfiguration);
   }

   public UnitsServerPoliciesConfigurationModel UnitsConfiguration { get; set; }
}
