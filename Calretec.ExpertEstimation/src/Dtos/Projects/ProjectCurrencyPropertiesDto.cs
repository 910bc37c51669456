/*
 * Holds a project's base currency and its list of project currencies for protobuf-net and data
 * contract serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [ProtoContract]
    [DataContract]
    public class ProjectCurrencyPropertiesDto
    {
        [ProtoMember(1)]
        [DataMember]
        public string ProjectBaseCurrency { get; set; }

        /// <summary>
        /// OverwriteList makes protobuf-net replace the initialized list on deserialization instead
        /// of appending to it.
        /// </summary>
        [ProtoMember(2, OverwriteList = true)]
        [DataMember]
        public List<ProjectCurrencyDto> ProjectCurrencies { get; set; } = new List<ProjectCurrencyDto>();
    }
}
