/*
 * Read-only snapshot of a take-off attribute's id, name, description and sort order, built either
 * from the four values or from an ITakeOffAttribute.
 */
using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffs
{
    [ProtoContract, DataContract]
    public class TakeOffAttributeMetadataDto
    {
        [ProtoMember(1), DataMember]
        public Guid Id { get; private set; }

        [ProtoMember(2), DataMember]
        public string Name { get; private set; }

        [ProtoMember(3), DataMember]
        public string Description { get; private set; }

        [ProtoMember(4), DataMember]
        public int SortOrder { get; private set; }

        private TakeOffAttributeMetadataDto()
        {
        }

        public TakeOffAttributeMetadataDto(Guid id, string name, string description, int sortOrder)
        {
            Id = id;
            Name = name;
            Description = description;
            SortOrder = sortOrder;
        }

        /// <summary>
        /// Copies the four values from the attribute once, so later changes to it don't show here;
        /// a null attribute throws NullReferenceException.
        /// </summary>
        public TakeOffAttributeMetadataDto(ITakeOffAttribute takeOffAttribute) : this(takeOffAttribute.Id, takeOffAttribute.Name, takeOffAttribute.Description, takeOffAttribute.SortOrder)
        {
        }
    }
}
