/*
 * Carries a scenario's escalation settings: two switches, per-resource-node lists of escalation
 * values and per-code-set allocation choices. The second constructor converts
 * ICashFlowScenarioEscalationOptions into this form. It builds a new DTO for every node, value and
 * code set, and replaces any null source collection with an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    [ProtoContract, DataContract]
    public class CashFlowScenarioEscalationOptionsDto
    {
        public CashFlowScenarioEscalationOptionsDto()
        {
            // CodeSetEscalationOptions already gets an empty list from its initializer, so after
            // this both collections are non-null.
            ResourceNodeEscalationOptions = new List<CashFlowScenarioResourceNodeEscalationOptionsDto>();

        }

        /// <summary>
        /// A null options argument throws NullReferenceException at the first property read.
        /// Example: a source whose ResourceNodeEscalationOptions is null and which has one code set
        /// yields an empty node list and a one-item code set list. A node whose EscalationValues is
        /// null yields a node DTO with an empty value list.
        /// </summary>
        public CashFlowScenarioEscalationOptionsDto(ICashFlowScenarioEscalationOptions options)
        {
            this.IsEscalationEnabled = options.IsEscalationEnabled;
            ResourceNodeEscalationOptions = options.ResourceNodeEscalationOptions?.Select(n => new CashFlowScenarioResourceNodeEscalationOptionsDto()
            {
                Id = n.ResourceNodeId,
                IsInheritingOptions = n.IsInheritingOptions,
                EscalationValues = n.EscalationValues?.Select(v => new CashFlowScenarioEscalationValueDto
                {
                    Date = v.Date,
                    PercentChange = v.PercentChange,
                    Comment = v.Comment
                }).ToList() ?? new List<CashFlowScenarioEscalationValueDto>()
            }).ToList() ?? new List<CashFlowScenarioResourceNodeEscalationOptionsDto>();

            // The field initializer runs before this constructor body, so this assignment replaces
            // the initial empty list.
            CodeSetEscalationOptions = options.CodeSetEscalationOptions?.Select(c => new CashFlowScenarioCodeSetEscalationOptionsDto()
            {
                CodeSetId = c.CodeSetId,
                EscalationAllocationType = c.EscalationAllocationType,
                AllocatedCodeId = c.AllocatedCodeId
            }).ToList() ?? new List<CashFlowScenarioCodeSetEscalationOptionsDto>();

            this.IsEscalationIncludedInSellValues = options.IsEscalationIncludedInSellValues;
        }

        [ProtoMember(1), DataMember]
        public bool IsEscalationEnabled { get; set; }

        [ProtoMember(2), DataMember]
        public bool IsEscalationIncludedInSellValues { get; set; }

        [ProtoMember(3, OverwriteList = true), DataMember]
        public List<CashFlowScenarioResourceNodeEscalationOptionsDto>  ResourceNodeEscalationOptions { get; set; }

        [ProtoMember(4, OverwriteList = true), DataMember]
        public List<CashFlowScenarioCodeSetEscalationOptionsDto> CodeSetEscalationOptions { get; set; } = new List<CashFlowScenarioCodeSetEscalationOptionsDto>();
    }
}
