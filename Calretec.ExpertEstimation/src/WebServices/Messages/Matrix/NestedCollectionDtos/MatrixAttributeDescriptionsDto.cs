/*
 * Holds descriptions keyed by attribute id; OverwriteList makes protobuf replace, not extend, the
 * initial empty dictionary when reading.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix.NestedCollectionDtos
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixAttributeDescriptionsDto
    {
        [DataMember]
        [ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, string> DescriptionsByAttributeId { get; set; } = new Dictionary<Guid, string>();
    }
}
