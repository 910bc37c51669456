using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.WebServices.Shared;

using ProtoBuf;

using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Represents the response to a request to re-insert codes from a code set.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class ReinsertCodesResponse : ResponseBase
    {
        /// <summary>
        /// Gets or sets the list of codes successfully re-inserted.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<Guid> ReinsertedCodeIds { get; set; } = new List<Guid>();

        /// <inheritdoc cref="ResponseBase.ErrorMessages"/>
        [ProtoMember(1000)]
        [DataMember]
        public override List<Calretec.ExpertEstimation.Dtos.ResponseMessage> ErrorMessages { get; set; } = new List<Calretec.ExpertEstimation.Dtos.ResponseMessage>();

        /// <inheritdoc cref="ResponseBase.InfoMessages"/>
        [ProtoMember(1001)]
        [DataMember]
        public override List<Calretec.ExpertEstimation.Dtos.ResponseMessage> InfoMessages { get; set; } = new List<Calretec.ExpertEstimation.Dtos.ResponseMessage>();
    }
}
