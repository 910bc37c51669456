using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Code
{
	/// <summary>
	/// The response class for the ReplaceDirectCostScheduleItemAllocations web service call
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class ReplaceDirectCostScheduleItemAllocationsResponse : ResponseBase
	{
		/// <summary>
		/// Gets or sets the replacement allocations
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public ReplaceDirectCostScheduleAllocationsDto ReplacementAllocations { get; set; }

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
