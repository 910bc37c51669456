using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ReInsert
{
    /// <summary>
    /// Take off define model
    /// </summary>
    [DataContract, ProtoContract]
    public class TakeOffDefineReinsertModel
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [DataMember, ProtoMember(1)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        [DataMember, ProtoMember(2)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        [DataMember, ProtoMember(3)]
        public decimal Value { get; set; }
    }
}
