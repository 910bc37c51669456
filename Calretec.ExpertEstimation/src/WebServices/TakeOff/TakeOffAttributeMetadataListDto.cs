using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.TakeOff
{
    /// <summary>
    /// The full new attribute set of a take-off: attributes are matched by id, new ones added and
    /// missing ones removed.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class TakeOffAttributeMetadataListDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid TakeOffId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public List<TakeOffAttributeMetadataDto> TakeOffAttributes { get; set; } = new List<TakeOffAttributeMetadataDto>();
    }
}
