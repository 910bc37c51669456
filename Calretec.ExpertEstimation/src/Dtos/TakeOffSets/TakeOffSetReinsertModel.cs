using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.ReInsert;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets
{
    /// <summary>
    /// takeoffSet that will be reinserted
    /// </summary>
    [Serializable]
    [DataContract(Name = "TakeOffSetReinsert", Namespace = "http://calretec.com.au/ExpertEstimation")]
    [ProtoContract()]
    public class TakeOffSetReinsertModel
    {
        /// <summary>
        /// Ide of the takeOffSet
        /// </summary>
        [DataMember] 
        [ProtoMember(1)]
        public Guid Id { get; set; }

        /// <summary>
        /// Name of the takeOffSet
        /// </summary>
        [DataMember] 
        [ProtoMember(2)]
        public string Name { get; set; }

        /// <summary>
        /// takeOffSet Description
        /// </summary>
        [DataMember] 
        [ProtoMember(3)]
        public string Description { get; set; }

        /// <summary>
        /// Refencr name of the takeOffSet
        /// </summary>
        [DataMember] 
        [ProtoMember(4)]
        public string ReferenceName { get; set; }

        /// <summary>
        /// TakeOff of the takeOffSet
        /// </summary>
        [DataMember] 
        [ProtoMember(5)]
        public TakeOffReinsertModel TakeOff { get; set; }

        /// <summary>
        /// TakeOffDefineList
        /// </summary>
        [DataMember]
        [ProtoMember(6)]
        public TakeOffDefineListReinsertModel TakeOffDefineList { get; set; }

        /// <summary>
        /// TakeOffAttributeList
        /// </summary>
        [DataMember]
        [ProtoMember(7)]
        public TakeOffAttributeListReinsertModel TakeOffAttributeList { get; set; }

        /// <summary>
        /// The parameterless constructor is needed by the serializers. The DataContract's fixed
        /// Name and Namespace tie the wire identity to "TakeOffSetReinsert" rather than the class
        /// name, so renaming the class doesn't break peers. Changing the Name or Namespace does
        /// break them.
        /// </summary>
        public TakeOffSetReinsertModel()
        {
        }
    }
}
