/*
 * Shapes the currency analysis payload: a base currency code, a list of project currency codes,
 * and two lists of schedule items, one for direct items and one for overhead items. Each schedule
 * item holds four maps of amounts, keyed first by a currency code string and then by resource
 * type. The item pairs its own values with cost-estimate values, each in a plain form and an "as
 * base currency" form. The currency code-and-name pair type is declared alongside the others but
 * is not referenced by them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.CurrencyAnalysis
{
    [ProtoContract]
    [DataContract]
    public class CurrencyAnalysisDto
    {
        [ProtoMember(1)]
        [DataMember]
        public string BaseCurrencyCode { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public List<string> ProjectCurrencyCodes { get; set; } = new List<string>();

        [ProtoMember(3)]
        [DataMember]
        public List<ScheduleItemForCurrencyAnalysisDto> DirectItems { get; set; } = new List<ScheduleItemForCurrencyAnalysisDto>();

        [ProtoMember(4)]
        [DataMember]
        public List<ScheduleItemForCurrencyAnalysisDto> OverheadItems { get; set; } = new List<ScheduleItemForCurrencyAnalysisDto>();
    }

    [ProtoContract]
    [DataContract]
    public class CurrencyAnalysisCurrencyDto
    {
        [ProtoMember(1)]
        [DataMember]
        public string Code { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Name { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class ScheduleItemForCurrencyAnalysisDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// The outer key is a currency code and the inner key is a resource type. A null inner
        /// value lets a resource type be present with no amount, which is different from that key
        /// being absent.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public Dictionary<string, Dictionary<ResourceType, decimal?>> CurrencyValue { get; set; } = new Dictionary<string, Dictionary<ResourceType, decimal?>>();

        /// <summary>
        /// Uses the same two-level layout as CurrencyValue. Nothing in this type keeps the keys of
        /// the two maps in step.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public Dictionary<string, Dictionary<ResourceType, decimal?>> CurrencyValueAsBaseCurrency { get; set; } = new Dictionary<string, Dictionary<ResourceType, decimal?>>();

        /// <summary>
        /// Uses the same layout as the maps above, but holds the cost-estimate figures. Like them,
        /// it starts as an empty outer map.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public Dictionary<string, Dictionary<ResourceType, decimal?>> CostEstimateCurrencyValue { get; set; } = new Dictionary<string, Dictionary<ResourceType, decimal?>>();

        [ProtoMember(5)]
        [DataMember]
        public Dictionary<string, Dictionary<ResourceType, decimal?>> CostEstimateCurrencyValueAsBaseCurrency { get; set; } = new Dictionary<string, Dictionary<ResourceType, decimal?>>();
    }
}
