/*
 * Declares the WCF command contract for item notes, published as ItemNotesCommand. Its six
 * operations add a note, remove one or many, change a note's title or content, and re-insert a
 * note. Each carries [ProtoBehavior], so protobuf-net serializes its messages.
 */
using System.ServiceModel;

using ProtoBuf;
using ProtoBuf.ServiceModel;

using Calretec.ExpertEstimation.Dtos.ItemNotes.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ServiceContract(Name="ItemNotesCommand")]
    [ProtoContract]
    public interface IItemNotesCommandService
    {
        /// <summary>
        /// The method name becomes the operation name and SOAP action that clients bind to, so
        /// renaming any method here breaks deployed clients.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        AddItemNoteResponse AddItemNote(AddItemNoteRequest request);

        [OperationContract]
        [ProtoBehavior]
        RemoveItemNoteResponse RemoveItemNote(RemoveItemNoteRequest request);

        [OperationContract]
        [ProtoBehavior]
        RemoveItemNotesResponse RemoveItemNotes(RemoveItemNotesRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateItemNoteTitleResponse UpdateItemNoteTitle(UpdateItemNoteTitleRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateItemNoteContentResponse UpdateItemNoteContent(UpdateItemNoteContentRequest request);

        [OperationContract]
        [ProtoBehavior]
        ReInsertItemNoteResponse ReInsertItemNote(ReInsertItemNoteRequest request);
    }
}
