/*
 * Calendar line records for reinsertion. Each line carries an id, a line number and an array of
 * classification values, and each value pairs a Guid with a decimal. The value array defaults to
 * empty, and OverwriteList makes deserialized values replace it.
 */
using System;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ReInsert
{
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://calretec.com.au/ExpertEstimation", Name = "TemplateCalendarReinsert")]
    [ProtoContract]
    public class TemplateCalendarLineReinsertModel
    {
        [ProtoMember(1)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid Id { get; set; }
        
        [ProtoMember(2)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LineNumber { get; set; }

        /// <summary>
        /// Starts as an empty array, so a line with no classifications never holds null once built
        /// by its constructor.
        /// </summary>
        [ProtoMember(3, OverwriteList = true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TemplateCalendarLineClassificationReinsertModel[] ClassificationValues { get; set; } = Array.Empty<TemplateCalendarLineClassificationReinsertModel>();
    }

    [ProtoContract]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TemplateCalendarLineClassificationReinsertModel
    {
        [ProtoMember(1)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid Id { get; set; }

        /// <summary>
        /// A non-nullable decimal, so a missing value deserializes as zero.
        /// </summary>
        [ProtoMember(2)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Value { get; set; }
    }
}
