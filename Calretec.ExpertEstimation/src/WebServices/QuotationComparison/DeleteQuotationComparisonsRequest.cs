/*
 * Request to delete quotation comparisons. It lists their ids and carries a Lockscope guid, and
 * can be serialized by both DataContractSerializer and protobuf-net.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.QuotationComparison
{
	[DataContract]
	[ProtoContract]
	public class DeleteQuotationComparisonsRequest : IRequest
	{
		/// <summary>
		/// Tag 2 is declared before tag 1. The protobuf field numbers set the wire layout, not the
		/// declaration order.
		/// </summary>
		[DataMember]
		[ProtoMember(2)]
		public Guid Lockscope { get; set; }

		[DataMember]
		[ProtoMember(1)]
		public List<Guid> ComparisonsToDelete { get; set; } = new List<Guid>();
	}
}
