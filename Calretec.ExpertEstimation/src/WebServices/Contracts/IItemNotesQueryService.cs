/*
 * Declares the read side for item notes, contract name ItemNotesQuery: one protobuf-serialized
 * operation that returns notes for a GetItemNotesRequest.
 */
using System.ServiceModel;

using ProtoBuf;
using ProtoBuf.ServiceModel;

using Calretec.ExpertEstimation.Dtos.ItemNotes.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ServiceContract(Name = "ItemNotesQuery")]
    [ProtoContract]
    public interface IItemNotesQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetItemNotesResponse GetItemNotes(GetItemNotesRequest request);
    }
}
