/*
 * Batch of per-item special-paste instructions for direct cost schedule items. A single
 * calculation mode is stored once on the request and is shared by every entry, not set per item.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class DirectCostScheduleSpecialPasteRequest : IRequest
{
    [DataMember]
    [ProtoMember(1)]
    public List<DirectCostScheduleItemSpecialPasteRequestDto> ItemSpecialPasteRequests { get; set; } =
        new List<DirectCostScheduleItemSpecialPasteRequestDto>();

    [DataMember]
    [ProtoMember(2)]
    public CostEstimateCalculationMode CostEstimateCalculationMode { get; set; }
}
