using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.TakeOffSets
{

    /// <summary>
    /// Reference name update response class.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateReferenceNameResponse : ISaveResponse
    {
        /// <summary>
        /// Gets a value indicating whether success.
        /// </summary>
        [ProtoIgnore]
        public bool Success => ReasonsWhySaveWasRejected.IsNullOrEmpty();

        /// <summary>
        /// Gets or sets the reasons why save was rejected.
        /// </summary>
        [DataMember]
        [ProtoMember(100)]
        public List<string> ReasonsWhySaveWasRejected { get; set; } = new List<string>();
    }
}
