/*
 * WCF contract, named TagsQuery, with a single protobuf-serialized operation that returns tags for
 * a GetTagsRequest.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.Tags.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "TagsQuery")]
    public interface ITagsQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetTagsResponse GetTags(GetTagsRequest request);
    }
}
