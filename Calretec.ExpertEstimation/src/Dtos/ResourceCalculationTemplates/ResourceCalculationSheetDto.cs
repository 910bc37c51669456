/*
 * Carries one resource calculation sheet for two serializers: protobuf-net matches members by tag
 * number, while WCF's DataContractSerializer matches them by property name.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates
{
	[ProtoContract, DataContract]
    public class ResourceCalculationSheetDto : EntityDto
    {
        [ProtoMember(1), DataMember]
        public string Name { get; set; }

        [ProtoMember(2), DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Starts as an empty list, so Lines is not null after construction. OverwriteList makes
        /// protobuf-net replace that list with the received one rather than add to it.
        /// </summary>
        [ProtoMember(3, OverwriteList = true), DataMember]
        public List<LineDto> Lines { get; set; } = new List<LineDto>();

        /// <summary>
        /// Has no initializer, so it stays null unless it is set.
        /// </summary>
        [ProtoMember(4), DataMember]
        public ManagedDefineListDto ManagedDefines { get; set; }
    }
}
