/*
 * Parameters for inserting a number of blank direct schedule items at a given line number with a
 * chosen calculation mode. Unlike AddDirectScheduleItemsRequest, it gives a position instead of a
 * scope id.
 */
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class InsertBlankDirectScheduleItemsRequest : IRequest
{
    [DataMember]
    [ProtoMember(1)]
    public int NumberToAdd { get; set; }

    [DataMember]
    [ProtoMember(2)]
    public int InsertAtLineNumber { get; set; }

    [DataMember]
    [ProtoMember(3)]
    public CostEstimateCalculationMode CostEstimateCalculationMode { get; set; }
}
