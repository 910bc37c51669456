/*
 * WCF contract, named TakeOffAttributeCommand, whose one protobuf-serialized operation gets
 * distinct take-off attributes across all projects, using types from the take-off set query DTO
 * namespace.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "TakeOffAttributeCommand")]
    public interface ITakeOffAttributeCommandService
    {
        [OperationContract]
        [ProtoBehavior]
        DistinctTakeOffAttributesFromAllProjectsResponse GetDistinctTakeOffAttributesFromAllProjects(GetAllDistinctTakeOffAttributesFromAllProjectsRequest request);
    }
}
