/*
 * One calculation sheet line with an id, line number, description, optional value and total, and a
 * formula string. It is also marked Serializable for runtime serialization.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

[Serializable]
[DataContract]
[ProtoContract]
public class LineDto
{
	[DataMember]
	[ProtoMember(1)]
	public Guid Id { get; set; }

	[DataMember]
	[ProtoMember(2)]
	public int LineNumber { get; set; }

	[DataMember]
	[ProtoMember(3)]
	public string Description { get; set; }

	/// <summary>
	/// Value and Total are nullable. A null is left out of the protobuf payload and decodes back as
	/// null.
	/// </summary>
	[DataMember]
	[ProtoMember(4)]
	public decimal? Value { get; set; }

	[DataMember]
	[ProtoMember(5)]
	public decimal? Total { get; set; }

	[DataMember]
	[ProtoMember(6)]
	public string Formula { get; set; }
}
