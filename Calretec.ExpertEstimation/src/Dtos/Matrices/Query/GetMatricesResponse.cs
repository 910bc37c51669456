/*
 * Response contracts for matrix queries, each derived from ResponseBase and marked for
 * protobuf-net and DataContract serialization. Every type here carries exactly one payload member
 * at tag 1, plus ErrorMessages and InfoMessages overridden at tags 1000 and 1001. List payloads
 * start empty, but single-object payloads have no initializer and stay null unless set. The
 * payload types come from MatrixResultsDto.cs, MatrixWithItemsDto.cs and the clipboard model
 * namespace.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Dtos.Matrices.Query
{
	[ProtoContract]
	[DataContract]
	public class GetAllMatricesWithItemsResponse : ResponseBase
	{
		/// <summary>
		/// Items has no OverwriteList, unlike the lists inside each MatrixWithItemsDto, so merging
		/// into an existing response appends to its items.
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public List<MatrixWithItemsDto> Items { get; set; } = new List<MatrixWithItemsDto>();

		/// <summary>
		/// Tags 1000 and 1001 sit far above the payload at tag 1, so payload fields can take tags
		/// 2, 3 and onward without a clash. Every response repeats these two overrides with the
		/// same tags.
		/// </summary>
		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class GetAllMatricesResultsResponse : ResponseBase
	{
		/// <summary>
		/// Has no initializer, so a caller must check for null before reading ResultsByMatrixName.
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public MatrixResultsDto Results { get; set; }

		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class GetMatrixCostEstimateTemplateUsagesResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public MatrixCostEstimateTemplateUsagesDto MatrixCostEstimateTemplateUsages { get; set; }

		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class GetMatricesForClipboardResponse : ResponseBase
	{
		/// <summary>
		/// A single clipboard model covering all requested matrices, in contrast to the per-matrix
		/// list in GetMinimalisticMatricesForClipboardResponse.
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public MatricesClipboardModel MatricesClipboardModel { get; set; }

		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class GetTakeOffReferenceNamesResponse : ResponseBase
	{
		/// <summary>
		/// Plain name strings without ids, so duplicates or an empty list come through as the
		/// sender built them.
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public List<string> TakeOffReferenceNames { get; set; } = new List<string>();

		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class GetMinimalisticMatricesForClipboardResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public List<MatrixClipboardModel> MatrixClipboard { get; set; } = new List<MatrixClipboardModel>();

		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class GetResourceNamesUsedByResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public List<string> ResourceNamesUsedBy { get; set; } = new List<string>();

		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}

	[ProtoContract]
	[DataContract]
	public class AddMatrixCostEstimateTemplateResponse : ResponseBase
	{
		/// <summary>
		/// Holds the one template that was created; it is null unless the sender sets it, for
		/// example when ErrorMessages reports a failure.
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public MatrixCostEstimateTemplateDto MatrixCostEstimateTemplate { get; set; }

		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
