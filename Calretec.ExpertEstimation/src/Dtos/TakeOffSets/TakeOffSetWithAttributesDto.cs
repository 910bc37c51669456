using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets
{
    /// <summary>
    ///  То же самое, что и <see cref="TakeOffSetDto"/>, но с атрибутами.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class TakeOffSetWithAttributesDto : TakeOffSetDto
    {
        /// <summary>
        ///  Конструктор по умолчанию. Существует только для совместимости с системой.
        /// </summary>
        private TakeOffSetWithAttributesDto() { }

        
        /// <summary>
        ///  Конструктор из доменного объекта.
        /// </summary>
        /// <param name="takeOffSet"></param>
        public TakeOffSetWithAttributesDto(ITakeOffSet takeOffSet) : base(takeOffSet)
        {
            // Attributes are built with one metadata DTO per item, in the list's own order.
            // OverwriteList on field 11 makes deserialization replace the initialised empty list
            // rather than append to it. Without it, protobuf-net would add the incoming items to
            // any items already present.
            Attributes = takeOffSet.TakeOffAttributeList.Items
                .Select(item => new TakeOffAttributeMetadataDto(item))
                .ToList();
        }

        /// <summary>
        ///  Атрибуты.
        /// </summary>
        [DataMember]
        [ProtoMember(11, OverwriteList = true)]
        public List<TakeOffAttributeMetadataDto> Attributes { get; private set; } = new List<TakeOffAttributeMetadataDto>();
    }
}
