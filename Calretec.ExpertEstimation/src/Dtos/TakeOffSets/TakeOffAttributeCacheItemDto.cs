using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets
{
    /// <summary>
    ///  Вспомогательный класс для передачи атрибутов с количеством использований в TakeOffSets.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class TakeOffAttributeCacheItemDto
    {
        /// <summary>
        ///  Название атрибута.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public string Name { get; set; }

        /// <summary>
        ///  Количество использований атрибута.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public int Count { get; set; }
    }
}
