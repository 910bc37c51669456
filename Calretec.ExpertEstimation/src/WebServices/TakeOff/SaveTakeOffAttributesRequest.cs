/*
 * Request message that holds one TakeOffAttributeMetadataListDto, naming the take-off and its full
 * attribute list. It can be serialized by DataContractSerializer and by protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.TakeOff
{
    /// <summary>
    /// Replaces the attribute set of a take-off.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class SaveTakeOffAttributesRequest : IRequest
    {
        /// <summary>
        /// There is no initializer, so this stays null until it is set.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public TakeOffAttributeMetadataListDto TakeOffAttributes { get; set; }
    }
}
