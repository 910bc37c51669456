using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.TakeOff
{
    /// <summary>
    /// Response to updating a take-off. The save was rejected (and nothing changed) when it holds
    /// any reason, such as a deleted define that is still referenced.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateTakeOffResponse : ISaveResponse
    {
        [ProtoIgnore]
        public bool Success => ReasonsWhySaveWasRejected.IsNullOrEmpty();

        [DataMember]
        [ProtoMember(100)]
        public List<string> ReasonsWhySaveWasRejected { get; set; } = new List<string>();
    }
}
