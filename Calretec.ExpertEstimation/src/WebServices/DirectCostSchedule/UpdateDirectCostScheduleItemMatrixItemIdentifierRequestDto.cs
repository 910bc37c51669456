/*
 * Request to set an item's matrix item identifier; the whole MatrixItemIdentifier value is sent
 * under tag 2, alongside the item Id.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Matrices;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleItemMatrixItemIdentifierRequestDto
{
	[ProtoMember(1)]
	[DataMember]
	public Guid                  Id                   { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public MatrixItemIdentifier MatrixItemIdentifier { get; set; }
}
