/*
 * Carries everything needed to paste a copied cost estimate into group resources: the clipboard
 * estimate, the source quantity and parent, and the resolutions chosen for global defines,
 * take-off sets, currencies, code sets and renamed or re-mapped resources. Fields 1 to 7 have no
 * DataMember order, so DataContractSerializer writes them first, alphabetically, and then fields 8
 * to 11 in their set order; protobuf-net goes only by the tag numbers.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Calretec.ExpertEstimation.WebServices.Resource
{
    [DataContract]
    [ProtoContract]
    public class GroupResourceCostEstimatePasteRequest : IPasteRequest
    {
        /// <summary>
        /// The list starts empty, so callers add one entry per paste target without having to
        /// create it.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<PasteCostEstimateIntoParent> GroupResources { get; set; } =
            new List<PasteCostEstimateIntoParent>();

        /// <summary>
        /// Decimal keeps the calvetro quantity across both serialisers, with no binary floating-point
        /// rounding.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public decimal SourceParentQuantity { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public CostEstimateDetailsClipboardModel CostEstimate { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public List<GlobalDefinePasteRequestDto> GlobalDefineResolutions { get; set; } =
            new List<GlobalDefinePasteRequestDto>();

        [DataMember]
        [ProtoMember(5)]
        public List<TakeOffSetPasteRequest> TakeOffSetResolutions { get; set; } =
            new List<TakeOffSetPasteRequest>();

        [DataMember]
        [ProtoMember(6)]
        public Dictionary<string, string> RenamedResourcesDuringPaste { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// This is a Guid-to-Guid lookup, and a Dictionary cannot hold the same key twice, so each
        /// key id maps to exactly one value id.
        /// </summary>
        [DataMember]
        [ProtoMember(7)]
        public Dictionary<Guid, Guid> ResourceIdUpdateLookup { get; set; } = new Dictionary<Guid, Guid>();

        [DataMember(Order = 8)]
        [ProtoMember(8)]
        public List<ResourceCurrencyPasteDto> ResourceCurrenciesToUpdate { get; set; } =
            new List<ResourceCurrencyPasteDto>();

        [DataMember(Order = 9)]
        [ProtoMember(9)]
        public CodeSetsPasteContext CodeSetsPasteContext { get; set; }

        /// <summary>
        /// A non-nullable Guid cannot be absent, so an unset source parent arrives as Guid.Empty.
        /// </summary>
        [DataMember(Order = 10)]
        [ProtoMember(10)]
        public Guid SourceCostEstimateParentId { get; set; }

        [DataMember(Order = 11)]
        [ProtoMember(11)]
        public CostEstimateSource Source { get; set; }
    }
}
