/*
 * Carries calculation-sheet managed-define search hits for resource templates. Each record holds
 * the template and sheet Guids, the managed define name, the matched Content and a
 * CalculationTemplateManagedDefinesSearchResultsField value, and the wrapper lists them. The
 * paired attributes support both serializers.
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
    public class ResourceCalculationSheetManagedDefineSearchResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ResourceTemplateId
        {
            get; set;
        }

        [ProtoMember(2)]
        [DataMember]
        public Guid CalculationSheetId
        {
            get; set;
        }

        [ProtoMember(3)]
        [DataMember]
        public string ManagedDefineName
        {
            get; set;
        }

        [ProtoMember(4)]
        [DataMember]
        public string Content
        {
            get; set;
        }

        [ProtoMember(5)]
        [DataMember]
        public CalculationTemplateManagedDefinesSearchResultsField Field
        {
            get; set;
        }
    }

    [ProtoContract]
    [DataContract]
    public class ResourceCalculationSheetManagedDefineSearchResultsDto
    {
        /// <summary>
        /// Renaming Results does not affect protobuf-net, which uses tag 1. It does change the
        /// DataContract member name, which breaks exchange with peers built on the old name.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<ResourceCalculationSheetManagedDefineSearchResultDto> Results
        {
            get; set;
        } = new List<ResourceCalculationSheetManagedDefineSearchResultDto>();
    }
}
