using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ReInsert
{
    /// <summary>
    /// Take off attribute model
    /// </summary>
    [DataContract, ProtoContract]
    public class TakeOffAttributeReinsertModel
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        [DataMember, ProtoMember(1)]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [DataMember, ProtoMember(2)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        [DataMember, ProtoMember(3)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the sort order.
        /// </summary>
        [DataMember, ProtoMember(4)]
        public int SortOrder { get; set; }
    }
}
