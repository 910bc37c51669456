/*
 * Requests the server's policy definitions; the message has no fields, so it serializes as an
 * empty body.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectPolicies.Query
{
	[ProtoContract, DataContract]
	public class GetServerPolicyDefinitionsRequest : IRequest, IRequestResponse
	{
		public GetServerPolicyDefinitionsRequest()
		{
		}
	}
}
