using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.CodeSet
{
	/// <summary>
	/// The response for the add code set result
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class AddCodeSetResponse : ResponseBase
	{
		/// <summary>
		/// Gets or sets the id of the added code set if the call was successful
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public Guid CodeSetId { get; set; }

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
