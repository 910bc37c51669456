using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets
{
    /// <summary>
    ///  Базовое определение для использования в Dto.
    /// </summary>
    [DataContract]
    [ProtoIncludeAttribute(12001, typeof(TakeOffSetWithAttributesDto))]
    [ProtoContract()]
    public class TakeOffSetDto : EntityDto
    {
        /// <summary>
        ///  Конструктор по умолчанию. 
        /// Существует исключительно для совместимости с системой.
        /// </summary>
        protected TakeOffSetDto()
        { }

        /// <summary>
        ///  Базовый конструктор из доменного объекта.
        /// </summary>
        /// <param name="takeOffSet"></param>
        public TakeOffSetDto(ITakeOffSet takeOffSet)
            : this(takeOffSet.Id, takeOffSet.Name, takeOffSet.Description, takeOffSet.ReferenceName, takeOffSet.TakeOffAttributeList.LockId)
        { }

        /// <summary>
        /// Assigns all fields directly. The domain constructor forwards here, passing the attribute
        /// list's lock id, so any caller of that constructor needs a non-null TakeOffAttributeList.
        /// The setters are protected, so after construction only this class and subclasses can
        /// change the values.
        /// </summary>
        public TakeOffSetDto(Guid id, string name, string description, string referenceName, Guid lockId)
        {
            // Id is inherited from EntityDto, and no contract member for it is declared on this
            // class.
            Id = id;
            Name = name;
            Description = description;
            ReferenceName = referenceName;
            // The lock id comes from the attribute list, not from the set itself. A client echoes
            // it back when it edits attributes.
            TakeOffAttributesLockId = lockId;
        }

        /// <summary>
        ///  Название.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public string Name { get; protected set; }

        /// <summary>
        ///  Описание.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public string Description { get; protected set; }

        /// <summary>
        ///  Уникальный десигнатор. Используется в функциях вместо названия.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public string ReferenceName { get; protected set; }

        /// <summary>
        ///  Идентификатор блокировки для атрибутов.
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public Guid TakeOffAttributesLockId { get; protected set; }
    }
}
