/*
 * Request to link a base resource's base rate to an Excel cell. It carries the resource id, the
 * cell identifier and the rate before the change.
 */
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources;

[ProtoContract]
[DataContract]
public class UpdateBaseResourceBaseRateExcelLinkRequest
{
    [ProtoMember(1)]
    [DataMember]
    public Guid Id { get; set; }

    [ProtoMember(2)]
    [DataMember]
    public ExcelCellIdentifier ExcelCellIdentifier { get; set; }

    /// <summary>
    /// The previous base rate is sent with the request so the earlier value is available to the
    /// receiver.
    /// </summary>
    [ProtoMember(3)]
    [DataMember]
    public decimal PreviousBaseRate { get; set; }
}
