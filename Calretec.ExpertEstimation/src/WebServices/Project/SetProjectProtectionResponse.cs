using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Project
{
    /// <summary>
    /// Response to setting the project protection. The change was rejected (and nothing changed) when it holds any reason.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class SetProjectProtectionResponse : ISaveResponse
    {
        [ProtoIgnore]
        public bool Success => ReasonsWhySaveWasRejected.IsNullOrEmpty();

        [DataMember]
        [ProtoMember(100)]
        public List<string> ReasonsWhySaveWasRejected { get; set; } = new List<string>();
    }
}
