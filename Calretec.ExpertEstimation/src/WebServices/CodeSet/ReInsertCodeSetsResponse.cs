using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.CodeSet
{
	/// <summary>
	/// The response class for the RestoreCodeSets web service method
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class ReInsertCodeSetsResponse : ResponseBase
	{
		/// <summary>
		/// The code sets reinserted
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public List<Guid> ReInsertedCodeSetIds { get; set; } = new List<Guid>();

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
