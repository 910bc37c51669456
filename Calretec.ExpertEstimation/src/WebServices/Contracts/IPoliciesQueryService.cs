using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;

using Calretec.ExpertEstimation.Dtos.ProjectPolicies.Query;
using Calretec.ExpertEstimation.Dtos.ServerPolicies.Query;
namespace Calretec.ExpertEstimation.WebServices.Contracts
{
  /// <summary>
  /// This interface contains method signature to query the policy definitions
  /// </summary>
  [ServiceContract(Name = "PoliciesQueryService")]
  [ProtoContract]
  public interface IPoliciesQueryService
  {
    /// <summary>
    /// Gets a list of all server policy definitions.
    /// </summary>
    /// <param name="request">
    /// This is a proto service. All request must be proto serializable. 
    /// </param>
    /// <returns></returns>
    [OperationContract]
    [ProtoBehavior]
    GetServerPolicyDefinitionsResponse GetServerPolicyDefinitions(GetServerPolicyDefinitionsRequest request);

    /// <summary>
    /// Gets the server policy configuration.
    /// </summary>
    /// <param name="request">
    /// This is a proto service. All request must be proto serializable. 
    /// </param>
    /// <returns></returns>
    [OperationContract]
    [ProtoBehavior]
    GetServerPolicyConfigurationResponse GetServerPolicyConfiguration(GetServerPolicyConfigurationRequest request);
  }
}
