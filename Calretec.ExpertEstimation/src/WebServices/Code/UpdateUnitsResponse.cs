using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Code
{
	/// <summary>
	/// The response for the UpdateUnits webservice call
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class UpdateUnitsResponse : ResponseBase
	{
		/// <summary>
		/// The error messages.
		/// </summary>
		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		/// <summary>
		/// The info messages.
		/// </summary>
		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
