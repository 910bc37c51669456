/*
 * Holds one take-off calculation sheet search hit: two ids, a set name, a line number, the matched
 * content and a field value. Fields map one to one to protobuf tags 1 to 6.
 */
namespace Calretec.ExpertEstimation.Dtos.Search;

using ProtoBuf;
using Calretec.ExpertEstimation.Enums.Search;
using System;
using System.Runtime.Serialization;

[ProtoContract]
[DataContract]
public class TakeOffCalculationSheetsSearchResultDto {
    [ProtoMember(1)]
    [DataMember]
    public Guid TakeOffSetId { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public Guid CalculationSheetLineId { get; set; }

    [ProtoMember(3)]
    [DataMember]
    public string TakeOffSetName { get; set; }

    /// <summary>
    /// Defaults to 0 when unset.
    /// </summary>
    [ProtoMember(4)]
    [DataMember]
    public int CalculationSheetLineNumber { get; set; }

    /// <summary>
    /// Null when unset; nothing here fills it in.
    /// </summary>
    [ProtoMember(5)]
    [DataMember]
    public string Content { get; set; }

    /// <summary>
    /// Defaults to the enum's zero value when unset.
    /// </summary>
    [ProtoMember(6)]
    [DataMember]
    public TakeOffCalculationSheetSearchResultField Field { get; set; }
}
