/*
 * Nested records describe a resource calculation template. The template holds an optional
 * calculation sheet, a calendar and a penalty rate classification list. The sheet holds lines and
 * managed defines, the calendar holds calendar lines, and the list holds classifications, each
 * with a decimal factor. Every array property starts as an empty array rather than null.
 * OverwriteList makes protobuf-net replace that array on deserialization instead of appending to
 * it. The DataContract serializer builds objects without running these initializers, so an array
 * absent from the XML can still come back null.
 */
using System;

namespace Calretec.ExpertEstimation.ReInsert
{
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://calretec.com.au/ExpertEstimation", Name = "ResourceCalculationSheetReinsert")]
    [ProtoBuf.ProtoContractAttribute]
    public class ResourceCalculationSheetReinsertModel
    {
        /// <summary>
        /// OverwriteList means an incoming list replaces the empty default, so lines are never
        /// merged with existing content.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, OverwriteList = true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ResourceCalculationSheetLineReinsertModel[] Lines { get; set; } = Array.Empty<ResourceCalculationSheetLineReinsertModel>();

        /// <summary>
        /// Managed defines travel with the sheet under tag 2, beside the lines.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, OverwriteList = true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ManagedDefineReInsertModel[] ManagedDefines { get; set; } = Array.Empty<ManagedDefineReInsertModel>();
    }

    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://calretec.com.au/ExpertEstimation", Name = "TemplateCalenderReinsert")]
    [ProtoBuf.ProtoContractAttribute]
    public class TemplateCalendarReinsertModel
    {
        /// <summary>
        /// A calendar holds only its lines. Each line carries its own classification values.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, OverwriteList = true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TemplateCalendarLineReinsertModel[] Lines { get; set; } = Array.Empty<TemplateCalendarLineReinsertModel>();
    }

    [System.Serializable]
    [ProtoBuf.ProtoContractAttribute]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://calretec.com.au/ExpertEstimation", Name = "ResourceCalculationTemplateReinsert")]
    public class ResourceCalculationTemplateReinsertModel
    {
        /// <summary>
        /// The nested objects below have no initializers. A template without a sheet, calendar or
        /// classification list leaves that property null.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid Id { get; set; }

        [ProtoBuf.ProtoMemberAttribute(2)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }

        [ProtoBuf.ProtoMemberAttribute(3)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }

        [ProtoBuf.ProtoMemberAttribute(4)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ResourceCalculationSheetReinsertModel CalculationSheet { get; set; }

        [ProtoBuf.ProtoMemberAttribute(5)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TemplateCalendarReinsertModel TemplateCalendar { get; set; }

        [ProtoBuf.ProtoMemberAttribute(6)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PenaltyRateClassificationListReinsertModel ClassificationList { get; set; }
    }

    /// <summary>
    /// Wraps the classification array in its own contract, so the template refers to it through a
    /// single member.
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://calretec.com.au/ExpertEstimation", Name = "ResourceCalculationTemplateReinsert")]
    [ProtoBuf.ProtoContractAttribute]
    public class PenaltyRateClassificationListReinsertModel
    {
        [ProtoBuf.ProtoMemberAttribute(1, OverwriteList = true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PenaltyRateClassificationReinsertModel[] Classifications { get; set; } = Array.Empty<PenaltyRateClassificationReinsertModel>();
    }

    [ProtoBuf.ProtoContractAttribute]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class PenaltyRateClassificationReinsertModel
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid Id { get; set; }

        [ProtoBuf.ProtoMemberAttribute(2)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [ProtoBuf.ProtoMemberAttribute(3)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
        
        /// <summary>
        /// A decimal factor stored per classification. It is not nullable, so an unset factor
        /// deserializes as zero.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Factor { get; set; }
    }
}
