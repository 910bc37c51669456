/*
 * Query message with no fields, so it serialises to an empty protobuf payload.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules.Query
{
	[ProtoContract]
	[DataContract]
	public class GetDirectCostScheduleRequest : IRequest, IRequestResponse
	{

	}
}
