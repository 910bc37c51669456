using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;

using Calretec.ExpertEstimation.Dtos.ServerPolicies;
namespace Calretec.ExpertEstimation.WebServices.Contracts
{
  /// <summary>
  /// This interface contains service methods for updating the server policies.
  /// </summary>
  [ServiceContract(Name = "PoliciesCommandService")]
  [ProtoContract]
  public interface IPoliciesCommandService
  {
    /// <summary>
    /// Updates the server policy configuration.
    /// </summary>
    /// <param name="saveRequest">The save request.</param>
    /// <remarks>
    /// This is a proto service. All object graphs must be proto serializable. Complex
    /// object types are serialized on the server side as messages so clients
    /// can deserialize data for types that are not in their local version of DTO
    /// assemblies.
    /// </remarks>
    [OperationContract]
    [ProtoBehavior]
    ServerPoliciesSaveResponse UpdateServerPolicyConfiguration(ServerPoliciesSaveRequest saveRequest);
  }
}
