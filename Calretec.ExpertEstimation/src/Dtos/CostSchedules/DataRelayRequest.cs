/*
 * Abstract base for data relay paste requests. It holds everything pasted alongside the schedule
 * items: per-item flags and modes keyed by schedule item id, take-offs, resources, globals,
 * templates, notes, matrices, currencies, codes, and mappings of resource ids and names. Only the
 * direct and overhead subclasses can be created, and each one adds its own DataRelayItems.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Matrices;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    /// <summary>
    /// The subclasses are written under tags 10001 and 10002, which stay clear of this class's own
    /// member tags 100–1202.
    /// </summary>
    [ProtoContract]
    [DataContract]
    [ProtoInclude(10001, typeof(DirectCostDataRelayPasteRequest))]
    [ProtoInclude(10002, typeof(OverheadCostDataRelayPasteRequest))]
    public abstract class DataRelayRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// This dictionary and the next two are all keyed by a schedule item Guid; an item with no
        /// entry simply has no value supplied for that setting.
        /// </summary>
        [ProtoMember(100)]
        [DataMember]
        public Dictionary<Guid, bool> ReplaceCostEstimateByScheduleItemId { get; set; } = new();

        [ProtoMember(101)]
        [DataMember]
        public Dictionary<Guid, CostEstimateCalculationMode> CostEstimateModeByItemId { get; set; } = new();

        [ProtoMember(102)]
        [DataMember]
        public Dictionary<Guid, bool> ApplyProrataByItemId { get; set; } = new();

        [ProtoMember(103)]
        [DataMember]
        public List<TakeOffSetPasteRequest> TakeOffs { get; set; } = new();

        [ProtoMember(104)]
        [DataMember]
        public List<ResourcePasteRequestDto> Resources { get; set; } = new();

        [ProtoMember(105)]
        [DataMember]
        public List<GlobalDefinePasteRequestDto> Globals { get; set; } = new();

        [ProtoMember(106)]
        [DataMember]
        public List<ResourceTemplatePasteRequest> Templates { get; set; } = new();

        /// <summary>
        /// Unlike the list and dictionary members, ItemNotes, both matrix sets and Codes have no
        /// initializer, so they may arrive null.
        /// </summary>
        [ProtoMember(107)]
        [DataMember]
        public ItemNotesClipboardModel ItemNotes { get; set; }

        [ProtoMember(108)]
        [DataMember]
        public MatricesPasteRequestDto MatricesToUpdate { get; set; }

        [ProtoMember(109)]
        [DataMember]
        public MatricesPasteRequestDto MatricesToPaste { get; set; }

        /// <summary>
        /// Tags jump from 109 to 121 here and to 1202 below; only uniqueness matters, but the
        /// existing numbers must stay fixed.
        /// </summary>
        [ProtoMember(121)]
        [DataMember]
        public Dictionary<Guid, Guid> NewResourceIdsByOriginalId { get; set; } = new();

        [ProtoMember(122)]
        [DataMember]
        public List<ResourceCurrencyPasteDto> Currencies { get; set; } = new();

        [ProtoMember(123)]
        [DataMember]
        public Dictionary<string, string> RenamedResourcesDuringPaste { get; set; } = new();

        [ProtoMember(1202)]
        [DataMember]
        public CodeSetsPasteContext Codes { get; set; }
    }
}
