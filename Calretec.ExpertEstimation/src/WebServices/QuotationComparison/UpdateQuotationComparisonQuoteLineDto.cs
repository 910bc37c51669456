using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.Quotations;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{
    /// <summary>
    /// New values for one quote line of a quoter: the rate, currency, factors, tax and comments, the
    /// share allocated and the quoter (or calculated rate source) it takes its rate from.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateQuotationComparisonQuoteLineDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid QuoterId { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public decimal QuotersRate { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string CurrencyCode { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public decimal Factor { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public decimal TaxImpost { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public string Comments { get; set; }

        [DataMember]
        [ProtoMember(8)]
        public decimal PercentageAllocated { get; set; }

        [DataMember]
        [ProtoMember(9)]
        public decimal QuantityFactor { get; set; }
    }
}
