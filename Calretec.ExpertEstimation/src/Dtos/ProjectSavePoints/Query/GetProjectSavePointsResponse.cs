/*
 * Returns the project's save points and lock record id, wrapped in ProjectSavePointsInfoDto, along
 * with the error and info message lists.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Query
{
	[ProtoContract, DataContract]
	public class GetProjectSavePointsResponse : ResponseBase
	{
		[ProtoMember(1), DataMember]
		public ProjectSavePointsInfoDto ProjectSavePointsInfo { get; set; }

		[ProtoMember(1000), DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[ProtoMember(1001), DataMember]
		public override List<ResponseMessage> InfoMessages { get ; set; } = new List<ResponseMessage>();
	}
}
