/*
 * Response to saving matrix defines that implements ISaveResponse through a list of rejection
 * reasons rather than through ResponseBase.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    [ProtoContract]
    [DataContract]
    public class SaveMatrixDefinesResponse : ISaveResponse
    {
        /// <summary>
        /// Derived from the reasons list through IsNullOrEmpty on each read, and left out of both
        /// serializers, so the receiver recomputes it.
        /// </summary>
        [ProtoIgnore]
        public bool Success => ReasonsWhySaveWasRejected.IsNullOrEmpty();

        [ProtoMember(100)]
        [DataMember]
        public List<string> ReasonsWhySaveWasRejected { get; set; } = new List<string>();
    }
}
