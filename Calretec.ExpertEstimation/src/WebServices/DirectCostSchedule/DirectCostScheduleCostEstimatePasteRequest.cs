/*
 * Describes pasting a copied cost estimate into one or more direct schedule items. It bundles the
 * source quantity and parent id with the resolutions gathered before the paste: take-off sets,
 * global defines, renamed resources, remapped resource ids, resource currencies and code set
 * context. It implements IPasteRequest rather than plain IRequest. Protobuf tags 1 to 11 identify
 * each field on the wire, so renumbering or reusing a tag breaks messages written with the old
 * layout.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class DirectCostScheduleCostEstimatePasteRequest : IPasteRequest
{
    /// <summary>
    /// Collections start empty because protobuf-net writes nothing for an empty list. After
    /// protobuf-net deserialization the property is therefore still non-null.
    /// </summary>
    [DataMember]
    [ProtoMember(1)]
    public List<PasteCostEstimateIntoParent> ScheduleItems { get; set; } = new();

    [DataMember]
    [ProtoMember(2)]
    public decimal SourceParentQuantity { get; set; }

    [DataMember]
    [ProtoMember(3)]
    public CostEstimateDetailsClipboardModel CostEstimate { get; set; }

    [DataMember]
    [ProtoMember(4)]
    public List<TakeOffSetPasteRequest> TakeOffSetResolutions { get; set; } = new();

    [DataMember]
    [ProtoMember(5)]
    public List<GlobalDefinePasteRequestDto> GlobalDefineResolutions { get; set; } = new();

    [DataMember]
    [ProtoMember(6)]
    public Dictionary<string, string> RenamedResourcesDuringPaste { get; set; } = new();

    [DataMember]
    [ProtoMember(7)]
    public Dictionary<Guid, Guid> ResourceIdUpdateLookup { get; set; } = new();

    [DataMember]
    [ProtoMember(8)]
    public List<ResourceCurrencyPasteDto> ResourceCurrenciesToUpdate { get; set; } = new();

    [DataMember]
    [ProtoMember(9)]
    public CodeSetsPasteContext CodeSetsPasteContext { get; set; }

    [DataMember]
    [ProtoMember(10)]
    public Guid SourceCostEstimateParentId { get; set; }

    [DataMember]
    [ProtoMember(11)]
    public CostEstimateSource Source { get; set; }
}
