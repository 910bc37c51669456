using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.TakeOffSets
{
    /// <summary>
    /// UpdateDescription response class.
    /// </summary>
    /// <seealso cref="ResponseBase" />
    [DataContract]
    [ProtoContract]
    public class UpdateDescriptionResponse : ResponseBase
    {
        /// <inheritdoc/>
        [DataMember]
        [ProtoMember(1000)]
        public override List<Dtos.ResponseMessage> ErrorMessages { get; set; } = new List<Dtos.ResponseMessage>();

        /// <inheritdoc/>
        [DataMember]
        [ProtoMember(1001)]
        public override List<Dtos.ResponseMessage> InfoMessages { get; set; } = new List<Dtos.ResponseMessage>();
    }
}
