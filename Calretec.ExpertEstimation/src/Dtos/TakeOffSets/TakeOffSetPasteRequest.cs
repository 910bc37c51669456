using ProtoBuf;
using Calretec.ExpertEstimation.ClipboardModel;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets
{
    /// <summary>
    ///  Вставить TakeOffSet из буфера.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class TakeOffSetPasteRequest
    {
        /// <summary>
        ///  Конструктор по умолчанию.
        /// </summary>
        public TakeOffSetPasteRequest()
        {
            // KeepBoth is the default, so a paste request that omits a resolution keeps both
            // items. A caller must set another value explicitly to get different behaviour.
            Resolution = ConflictResolution.KeepBoth;
        }

        /// <summary>
        ///  Название для вставки.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public string PastedName { get; set; }

        /// <summary>
        ///  Ссылочное имя для вставки.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public string PastedReference { get; set; }

        /// <summary>
        ///  buffer of the Model.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public TakeOffSetClipboardModel TakeOffSet { get; set; }

        /// <summary>
        ///  Conflict Resolution.
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public ConflictResolution Resolution { get; set; }
    }
}
