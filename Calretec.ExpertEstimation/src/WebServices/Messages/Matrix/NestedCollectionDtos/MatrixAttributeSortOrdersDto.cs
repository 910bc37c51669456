/*
 * Holds integer sort orders keyed by attribute id, starting empty; on read protobuf replaces that
 * dictionary's contents instead of adding to them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Matrix.NestedCollectionDtos
{
    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class MatrixAttributeSortOrdersDto
    {
        [DataMember]
        [ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, int> SortOrdersByAttributeId { get; set; } = new Dictionary<Guid, int>();
    }
}
