/*
 * Reports the outcome of deleting save points using only the error and info message lists, at
 * fields 1000 and 1001, with no payload.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Command
{
	[ProtoContract, DataContract]
	public class DeleteProjectSavePointsResponse : ResponseBase
	{
		[ProtoMember(1000), DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[ProtoMember(1001), DataMember]
		public override List<ResponseMessage> InfoMessages { get ; set; } = new List<ResponseMessage>();
	}
}
