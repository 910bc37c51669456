/*
 * Declares MatrixItemsQueryService for reading matrix items: all items, a requested set of items,
 * and conflicts between matrix items. Each call sends one request and gets one response,
 * serialized by protobuf-net.
 */
using System.ServiceModel;

using ProtoBuf;
using ProtoBuf.ServiceModel;

using Calretec.ExpertEstimation.Dtos.Matrices.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ServiceContract(Name = "MatrixItemsQueryService")]
    [ProtoContract]
    public interface IMatrixItemsQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetAllMatrixItemsResponse GetAllMatrixItems(GetAllMatrixItemsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetMatrixItemsResponse GetMatrixItems(GetMatrixItemsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetMatrixItemConflictsResponse GetMatrixItemConflicts(GetMatrixItemConflictsRequest request);
    }
}
