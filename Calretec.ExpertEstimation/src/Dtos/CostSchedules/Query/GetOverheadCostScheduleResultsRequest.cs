/*
 * Query message for overhead cost schedule results; it has no fields and so sends no parameters.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules.Query
{
	[ProtoContract]
	[DataContract]
	public class GetOverheadCostScheduleResultsRequest : IRequest, IRequestResponse
	{
	}
}
