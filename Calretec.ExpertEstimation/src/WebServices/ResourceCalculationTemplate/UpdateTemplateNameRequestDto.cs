/*
 * Request pair that names a resource calculation template by id and gives its new name.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

[DataContract]
[ProtoContract]
public class UpdateTemplateNameRequestDto
{
	/// <summary>
	/// A receiver sees Guid.Empty if the sender leaves this unset.
	/// </summary>
	[DataMember]
	[ProtoMember(1)]
	public Guid ResourceCalculationTemplateId { get; set; }

	[DataMember]
	[ProtoMember(2)]
	public string Name { get; set; }
}
