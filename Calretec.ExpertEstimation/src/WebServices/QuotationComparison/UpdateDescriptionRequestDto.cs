/*
 * Data item pairing a quotation comparison id with its new description. It serializes as a
 * DataContract and as protobuf fields 1 and 2.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Quotations;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{
    /// <summary>
    /// The new description of one quotation comparison.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateDescriptionRequestDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        /// <summary>
        /// Null when the sender leaves it unset.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public string Description { get; set; }
    }
}
