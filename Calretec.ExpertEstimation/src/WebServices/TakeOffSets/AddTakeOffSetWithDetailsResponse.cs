using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.TakeOffSets
{
    /// <summary>
    /// Add take off set with details result.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class AddTakeOffSetWithDetailsResponse : ResponseBase
    {
        /// <summary>
        /// Constructor for building instance without properties for deserialization.
        /// </summary>
        public AddTakeOffSetWithDetailsResponse() : base()
        {

        }

        /// <summary>
        /// Added take off set.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public TakeOffSetDto NewTakeOffSet { get; set; }

        /// <inheritdoc />
        [DataMember]
        [ProtoMember(1000)]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        /// <inheritdoc />
        [DataMember]
        [ProtoMember(1001)]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
