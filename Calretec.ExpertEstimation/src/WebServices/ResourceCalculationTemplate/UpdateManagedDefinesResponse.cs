/*
 * Save result whose Success value is derived from ReasonsWhySaveWasRejected. It implements
 * ISaveResponse instead of deriving from ResponseBase.
 */
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate
{
	[DataContract]
	[ProtoContract]
	public class UpdateManagedDefinesResponse : ISaveResponse
	{
		/// <summary>
		/// Success is computed and never sent. ProtoIgnore hides it from protobuf-net and the
		/// missing DataMember hides it from DataContractSerializer, so receivers derive it from the
		/// list.
		/// </summary>
		[ProtoIgnore]
		public bool Success => ReasonsWhySaveWasRejected.IsNullOrEmpty();

		[DataMember]
		[ProtoMember(100)]
		public List<string> ReasonsWhySaveWasRejected { get; set; } = new();
	}
}
