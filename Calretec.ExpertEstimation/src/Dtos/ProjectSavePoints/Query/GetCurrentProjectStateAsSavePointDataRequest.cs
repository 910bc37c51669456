/*
 * Asks for the project's current state packaged as save point data; the message has no fields.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Query
{
	[ProtoContract, DataContract]
	public class GetCurrentProjectStateAsSavePointDataRequest : IRequest, IRequestResponse
	{
		public GetCurrentProjectStateAsSavePointDataRequest()
		{
		}
	}
}
