/*
 * Carries what a paste of a copied cost estimate into one or more matrix cost estimate templates
 * needs. It holds the target templates, the copied estimate, the source quantity and where the
 * paste came from. It also holds the resolutions already chosen for global defines, take-off sets,
 * renamed resources, resource ids, resource currencies and code sets. The class implements
 * IPasteRequest, and each list or dictionary starts empty when the object is constructed.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Matrices
{
    /// <summary>
    /// Protobuf tags 1 to 11 define the wire layout; a new field needs a new, unused tag rather
    /// than a reused one.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class MatrixCostEstimateTemplateCostEstimatePasteRequestDto : IPasteRequest
    {
        /// <summary>
        /// Targets of the paste; each entry names one parent into which the copied estimate is
        /// placed.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<PasteCostEstimateIntoParent> MatrixCostEstimateTemplates { get; set; } = new List<PasteCostEstimateIntoParent>();

        /// <summary>
        /// Quantity of the parent that the estimate was copied from.
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public decimal SourceParentQuantity { get; set; }

        /// <summary>
        /// The copied cost estimate itself, in clipboard form.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public CostEstimateDetailsClipboardModel CostEstimate { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public List<GlobalDefinePasteRequestDto> GlobalDefineResolutions { get; set; } = new List<GlobalDefinePasteRequestDto>();

        [DataMember]
        [ProtoMember(5)]
        public List<TakeOffSetPasteRequest> TakeOffSetResolutions { get; set; } = new List<TakeOffSetPasteRequest>();

        [DataMember]
        [ProtoMember(6)]
        public Dictionary<string, string> RenamedResourcesDuringPaste { get; set; } = new Dictionary<string, string>();

        [DataMember]
        [ProtoMember(7)]
        public Dictionary<Guid, Guid> ResourceIdUpdateLookup { get; set; } = new Dictionary<Guid, Guid>();

        [DataMember]
        [ProtoMember(8)]
        public List<ResourceCurrencyPasteDto> ResourceCurrenciesToUpdate { get; set; } = new List<ResourceCurrencyPasteDto>();

        /// <summary>
        /// Unlike the collections above, this has no initializer and stays null unless it is
        /// assigned.
        /// </summary>
        [DataMember]
        [ProtoMember(9)]
        public CodeSetsPasteContext CodeSetsPasteContext { get; set; }

        /// <summary>
        /// The ID of the variable definition parent from which the cost estimate was taken from.
        /// This is used in the GUID paste-resolver.
        /// </summary>
        [DataMember]
        [ProtoMember(10)]
        public Guid SourceCostEstimateParentId { get; set; }

        /// <summary>
        ///     Indicates whether or not the source of the paste was from a template or a cost estimate.
        /// </summary>
        [DataMember]
        [ProtoMember(11)]
        public CostEstimateSource Source { get; set; }
    }
}
