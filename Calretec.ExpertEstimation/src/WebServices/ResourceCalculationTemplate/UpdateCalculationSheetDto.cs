/*
 * Calculation sheet update that carries its lines as an array.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

[DataContract]
[ProtoContract]
public class UpdateCalculationSheetDto
{
	/// <summary>
	/// OverwriteList swaps in the decoded array over the empty default.
	/// </summary>
	[DataMember]
	[ProtoMember(1, OverwriteList = true)]
	public LineDto[] Lines { get; set; } = System.Array.Empty<LineDto>();
}
