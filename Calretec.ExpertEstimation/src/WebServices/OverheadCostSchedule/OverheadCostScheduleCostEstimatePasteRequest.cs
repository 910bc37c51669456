using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    /// <summary>
    /// Represents a request to paste <see cref="CONTRACT.OverheadCostScheduleItem"/>s into a certain <see cref="CONTRACT.OverheadCostScheduleItem"/>. 
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class OverheadCostScheduleCostEstimatePasteRequest : IPasteRequest
    {
        /// <summary>
        /// A dictionary of renamed resources during pasting: old name as key, new name as value.
        /// </summary>
        [DataMember]
        [ProtoMember(5)]
        public Dictionary<string, string> RenamedResourcesDuringPaste { get; set; } = 
            new Dictionary<string, string>();

        /// <summary>
        /// A dictionary for looking up resource id's: Old resource id (as key) is looked up to get the new resource id (value).
        /// </summary>
        [DataMember]
        [ProtoMember(6)]
        public Dictionary<Guid, Guid> ResourceIdUpdateLookup { get; set; } = 
            new Dictionary<Guid, Guid>();

        /// <inheritdoc/>
        [DataMember]
        [ProtoMember(1)]
        public decimal SourceParentQuantity { get; set; }

        /// <inheritdoc/>
        [DataMember]
        [ProtoMember(2)]
        public CostEstimateDetailsClipboardModel CostEstimate { get; set; }

        /// <inheritdoc/>
        [DataMember]
        [ProtoMember(3)]
        public List<TakeOffSetPasteRequest> TakeOffSetResolutions { get; set; } = new List<TakeOffSetPasteRequest>();

        /// <inheritdoc/>
        [DataMember]
        [ProtoMember(4)]
        public List<GlobalDefinePasteRequestDto> GlobalDefineResolutions { get; set; } = 
            new List<GlobalDefinePasteRequestDto>();
        
        /// <inheritdoc/>
        [DataMember]
        [ProtoMember(7)]
        public List<ResourceCurrencyPasteDto> ResourceCurrenciesToUpdate { get; set; } = 
            new List<ResourceCurrencyPasteDto>();

        /// <inheritdoc/>
        [DataMember]
        [ProtoMember(8)]
        public CodeSetsPasteContext CodeSetsPasteContext { get; set; }

        /// <inheritdoc/>
        [DataMember]
        [ProtoMember(9)]
        public Guid SourceCostEstimateParentId { get; set; }

        /// <inheritdoc/>
        [DataMember]
        [ProtoMember(10)]
        public CostEstimateSource Source { get; set; }
        
        /// <inheritdoc/>
        [DataMember]
        [ProtoMember(11)]
        public List<PasteCostEstimateIntoParent> ScheduleItems { get; set; } = new List<PasteCostEstimateIntoParent>();
    }
}
