/*
 * Request to export one project by Guid, with optional code set and cash-flow scenario Guids, a
 * ResourceType, a byte payload and two GST flags.
 */
using System;
using System.Runtime.Serialization;

using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.ProjectManagement
{
	[DataContract]
	[ProtoContract]
	public class ExportToExpertProjectRequest : IRequest, IRequestResponse
	{
		[DataMember]
		[ProtoMember(1)]
		public Guid ProjectId { get; set; }

		/// <summary>
		/// Nullable so it can be left out; a null value travels as an absent field.
		/// </summary>
		[DataMember]
		[ProtoMember(2)]
		public Guid? CodeSetId { get; set; }

		[DataMember]
		[ProtoMember(3)]
		public Guid? CashFlowScenarioId { get; set; }

		[DataMember]
		[ProtoMember(4)]
		public ResourceType ConvertOtherResourceToType { get; set; }

		/// <summary>
		/// Defaults to an empty array, and OverwriteList makes a received value replace that array
		/// instead of being appended to it.
		/// </summary>
		[DataMember]
		[ProtoMember(5, OverwriteList = true)]
		public byte[] AccessPayLoad { get; set; } = Array.Empty<byte>();

		[DataMember]
		[ProtoMember(6)]
		public bool ApplyGST { get; set; }

		[DataMember]
		[ProtoMember(7)]
		public bool IncludeGSTInSellingRates { get; set; }
	}
}
