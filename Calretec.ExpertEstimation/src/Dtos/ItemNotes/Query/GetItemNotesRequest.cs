using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.ItemNotes.Query
{
    /// <summary>
    /// Request model used to retrieve a list of ItemNotes
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class GetItemNotesRequest : IRequest, IRequestResponse
    {}
}
