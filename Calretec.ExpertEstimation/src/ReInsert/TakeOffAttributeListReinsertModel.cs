using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ReInsert
{
    /// <summary>
    /// Take off attribute model
    /// </summary>
    [Serializable]
    [DataContract(
        Name = "TakeOffReinsert",
        Namespace = "http://calretec.example/ExpertEstimation")]
    [ProtoContract]

    public class TakeOffAttributeListReinsertModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TakeOffAttributeListReinsertModel"/> class.
        /// </summary>
        public TakeOffAttributeListReinsertModel()
        {
        }

        /// <summary>
        /// Gets or sets the attributes.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public TakeOffAttributeReinsertModel[] Attributes { get; set; } = Array.Empty<TakeOffAttributeReinsertModel>();
    }
}
