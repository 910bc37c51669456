/*
 * Describes pasting copied direct cost schedule items at a line number. It bundles the clipboard
 * items with the global defines, take-off sets, resource renames, resource id remaps, item notes
 * and code set context resolved for that paste. Unlike the cost estimate paste request, it
 * implements plain IRequest. Protobuf tags 1 to 9 identify the fields on the wire and must stay
 * stable.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class DirectCostSchedulePasteRequest : IRequest
{
    [DataMember]
    [ProtoMember(1)]
    public int LineNumber { get; set; }

    [DataMember]
    [ProtoMember(2)]
    public List<DirectCostScheduleItemClipboardModel> CostScheduleItems { get; set; } = new List<DirectCostScheduleItemClipboardModel>();

    [DataMember]
    [ProtoMember(3)]
    public List<GlobalDefinePasteRequestDto> NewGlobalDefines { get; set; } = new List<GlobalDefinePasteRequestDto>();

    [DataMember]
    [ProtoMember(4)]
    public List<TakeOffSetPasteRequest> NewTakeOffSets { get; set; } = new List<TakeOffSetPasteRequest>();

    [DataMember]
    [ProtoMember(5)]
    public Dictionary<string, string> RenamedResourcesDuringPaste { get; set; } = new Dictionary<string, string>();

    [DataMember]
    [ProtoMember(6)]
    public Dictionary<Guid, Guid> ResourceIdUpdateLookup { get; set; } = new Dictionary<Guid, Guid>();

    [DataMember]
    [ProtoMember(7)]
    public ItemNotesClipboardModel ItemNotes { get; set; }

    [DataMember]
    [ProtoMember(8)]
    public CodeSetsPasteContext CodeSetsPasteContext { get; set; }
    
    /// <summary>
    /// When this flag is absent from the message it reads as false, the bool default.
    /// </summary>
    [DataMember]
    [ProtoMember(9)]
    public bool IsSourceItemsOverhead { get; set; }
}
