using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.TakeOffSets
{
    /// <summary>
    /// Service response which holds id of added take off set.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class AddTakeOffSetResponse : ResponseBase
    {
        /// <summary>
        /// Constructor for building instance without properties for deserialization.
        /// </summary>
        public AddTakeOffSetResponse() : base()
        {

        }

        /// <summary>
        /// The id of added take off set.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid TakeOffSetId { get; set; }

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
