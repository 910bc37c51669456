/*
 * Carries search hits inside resource calculation template sheets. Each record names the template
 * by Guid and name, identifies the sheet line by Guid and number, and pairs the matched Content
 * with a Field enum value; the wrapper lists the records. The attributes serve protobuf-net and
 * DataContractSerializer alike.
 */
using Calretec.ExpertEstimation.Enums.Search;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search
{
    [ProtoContract]
    [DataContract]
    public class ResourceCalculationTemplateCalculationSheetSearchResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ResourceCalculationTemplateId
        {
            get; set;
        }

        [ProtoMember(2)]
        [DataMember]
        public Guid CalculationSheetLineId
        {
            get; set;
        }

        [ProtoMember(3)]
        [DataMember]
        public string ResourceCalculationTemplateName
        {
            get; set;
        }

        /// <summary>
        /// CalculationSheetLineNumber sits at tag 4, between the template name and Content. When
        /// the member is absent from the data, readers see the int default of 0.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public int CalculationSheetLineNumber
        {
            get; set;
        }

        [ProtoMember(5)]
        [DataMember]
        public string Content
        {
            get; set;
        }

        [ProtoMember(6)]
        [DataMember]
        public ResourceCalculationTemplateCalculationSheetSearchResultField Field
        {
            get; set;
        }
    }

    [ProtoContract]
    [DataContract]
    public class ResourceCalculationTemplateCalculationSheetSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<ResourceCalculationTemplateCalculationSheetSearchResultDto> Results
        {
            get; set;
        } = new List<ResourceCalculationTemplateCalculationSheetSearchResultDto>();
    }
}
