using ProtoBuf;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets.Query
{
    /// <summary>
    ///  Запрос для get Take Off Set Conflicts.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetTakeOffSetConflictsRequest : IRequest
    {
        /// <summary>
        ///  Список ItemsToPaste.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<TakeOffSetClipboardModel> ItemsToPaste { get; set; } = new List<TakeOffSetClipboardModel>();
    }
}
