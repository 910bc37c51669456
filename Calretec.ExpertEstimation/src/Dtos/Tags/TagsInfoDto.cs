using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Tags
{
    /// <summary>
    /// TagsInfoDto
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class TagsInfoDto
    {
        /// <summary>
        /// Gets or sets the usage count per Tag Name
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Dictionary<string, int> TagsCount { get; set; } = new Dictionary<string, int>();
    }
}
