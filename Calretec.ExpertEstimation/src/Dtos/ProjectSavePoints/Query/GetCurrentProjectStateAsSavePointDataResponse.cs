/*
 * Returns the project's current state as one save point together with the error and info message
 * lists from ResponseBase.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Query
{
	[ProtoContract, DataContract]
	public class GetCurrentProjectStateAsSavePointDataResponse : ResponseBase
	{
		/// <summary>
		/// Despite the plural name, this holds a single ProjectSavePointDto rather than a list.
		/// </summary>
		[ProtoMember(1), DataMember]
		public ProjectSavePointDto ProjectSavePoints { get; set; }

		[ProtoMember(1000), DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[ProtoMember(1001), DataMember]
		public override List<ResponseMessage> InfoMessages { get ; set; } = new List<ResponseMessage>();
	}
}
