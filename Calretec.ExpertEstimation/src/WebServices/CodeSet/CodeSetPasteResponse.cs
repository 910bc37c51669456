using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.CodeSet
{
	/// <summary>
	/// The paste code set response class
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class CodeSetPasteResponse : ResponseBase
	{
		/// <summary>
		/// The id of the code set that was pasted
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public Guid PastedCodeSetId { get; set; }

		/// <summary>
		/// If pasting as a child of a different code set, this is the Id of the resulting new code set
		/// for merging purposes
		/// </summary>
		[ProtoMember(2)]
		[DataMember]
		public Guid NewCodeSetId { get; set; }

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
