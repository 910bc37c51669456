/*
 * Asks for the project's save points; the message has no fields.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Query
{
	[ProtoContract, DataContract]
	public class GetProjectSavePointsRequest : IRequest, IRequestResponse
	{
		public GetProjectSavePointsRequest()
		{
		}
	}
}
