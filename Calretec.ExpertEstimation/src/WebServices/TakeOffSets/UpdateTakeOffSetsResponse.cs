using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.TakeOffSets
{
    /// <summary>
    /// The update take off sets response class.
    /// </summary>
    /// <seealso cref="Calretec.ExpertEstimation.WebServices.Shared.ResponseBase" />
    [DataContract]
    [ProtoContract]
    public class UpdateTakeOffSetsResponse : ResponseBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateTakeOffSetsResponse"/> class.
        /// </summary>
        public UpdateTakeOffSetsResponse()
            : base()
        {
        }

        /// <inheritdoc />
        [DataMember]
        [ProtoMember(1000)]
        public override List<Dtos.ResponseMessage> ErrorMessages { get; set; } = new List<Dtos.ResponseMessage>();

        /// <inheritdoc />
        [DataMember]
        [ProtoMember(1001)]
        public override List<Dtos.ResponseMessage> InfoMessages { get; set; } = new List<Dtos.ResponseMessage>();
    }
}
