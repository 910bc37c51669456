/*
 * Carries managed-define search hits for the independent cost estimates of subcontractor
 * comparisons. Each record holds subcontractor, cost estimate and comparison Guids, the
 * comparison, subcontractor and managed define names, the matched Content and a
 * SubcontractorIndependentCostEstimateManagedDefinesSearchResultsField value. The wrapper keeps
 * the records in one list, and both classes are annotated for protobuf-net and
 * DataContractSerializer.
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
    public class SubcontractorComparisonIndependentCostEstimatesManagedDefinesSearchResultDto
    {
        /// <summary>
        /// SubcontractorId is tag 1 and CostEstimateId is tag 2 here, whereas the quotation
        /// comparison class puts CostEstimateId at tag 1. The two classes are therefore not
        /// wire-compatible, even where their members look alike.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid SubcontractorId
        {
            get; set;
        }

        [ProtoMember(2)]
        [DataMember]
        public Guid CostEstimateId
        {
            get; set;
        }

        [ProtoMember(3)]
        [DataMember]
        public Guid SubcontractorComparisonId
        {
            get; set;
        }

        [ProtoMember(4)]
        [DataMember]
        public string SubcontractorComparisonName
        {
            get; set;
        }

        [ProtoMember(5)]
        [DataMember]
        public string SubcontractorName
        {
            get; set;
        }

        [ProtoMember(6)]
        [DataMember]
        public string ManagedDefineName
        {
            get; set;
        }

        [ProtoMember(7)]
        [DataMember]
        public string Content
        {
            get; set;
        }

        [ProtoMember(8)]
        [DataMember]
        public SubcontractorIndependentCostEstimateManagedDefinesSearchResultsField Field
        {
            get; set;
        }
    }

    [ProtoContract]
    [DataContract]
    public class SubcontractorComparisonIndependentCostEstimatesManagedDefinesSearchResultsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<SubcontractorComparisonIndependentCostEstimatesManagedDefinesSearchResultDto> Results
        {
            get; set;
        } = new List<SubcontractorComparisonIndependentCostEstimatesManagedDefinesSearchResultDto>();
    }
}
