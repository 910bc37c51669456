/*
 * Request contracts for matrix queries and template edits, each implementing both IRequest and
 * IRequestResponse and marked for protobuf-net and DataContract serialization. Most edit requests
 * name the target matrix by MatrixId at tag 1 and carry a batch of per-template entries at tag 2.
 * Several of those entry types are defined in MatrixResultsDto.cs, so the two files must change
 * together. Requests that select by clipboard identifiers take lists of MatrixItemIdentifier
 * rather than bare Guids.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Dtos.Matrices.Query
{
	/// <summary>
	/// Carries no fields, so the request type alone identifies the query.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class GetAllMatricesWithItemsRequest : IRequest, IRequestResponse
	{
	}

	[ProtoContract]
	[DataContract]
	public class GetAllMatricesResultsRequest : IRequest, IRequestResponse
	{
	}

	[ProtoContract]
	[DataContract]
	public class GetMatrixCostEstimateTemplateUsagesRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid MatrixId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public Guid MatrixItemId { get; set; }
	}

	/// <summary>
	/// MatrixIds lacks OverwriteList, so deserializing into an instance that already holds ids adds
	/// to them rather than replacing them.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class GetMatricesForClipboardRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public List<Guid> MatrixIds { get; set; } = new List<Guid>();
	}

	[ProtoContract]
	[DataContract]
	public class GetTakeOffReferenceNamesRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public List<MatrixItemIdentifier> MatrixItemIdentifiers { get; set; } = new List<MatrixItemIdentifier>();
	}

	[ProtoContract]
	[DataContract]
	public class GetMinimalisticMatricesForClipboardRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public List<MatrixItemIdentifier> MatrixItemIdentifiers { get; set; } = new List<MatrixItemIdentifier>();
	}

	[DataContract]
	[ProtoContract]
	public class GetResourceNamesUsedByRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public List<MatrixItemIdentifier> MatrixItemIdentifiers { get; set; } = new List<MatrixItemIdentifier>();
	}

	/// <summary>
	/// Only the matrix and a default calculation mode are sent, so the new template's other values
	/// come from the receiving side.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class AddMatrixCostEstimateTemplateRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid MatrixId { get; set; }

		/// <summary>
		/// protobuf-net writes this enum as its integer value, so renumbering
		/// CostEstimateCalculationMode members changes the meaning of requests already serialized.
		/// </summary>
		[ProtoMember(2)]
		[DataMember]
		public Enums.CostEstimateCalculationMode DefaultEstimateMode { get; set; }
	}

	[ProtoContract]
	[DataContract]
	public class RemoveMatrixCostEstimateTemplatesRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid MatrixId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public List<Guid> MatrixCostEstimateTemplateIds { get; set; } = new List<Guid>();
	}

	[ProtoContract]
	[DataContract]
	public class UpdateMatrixCostEstimateTemplateFieldsRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid MatrixId { get; set; }

		/// <summary>
		/// Starts as the shared Array.Empty instance rather than a list; with OverwriteList,
		/// deserialization assigns a fresh array instead of extending that shared one.
		/// </summary>
		[ProtoMember(2, OverwriteList = true)]
		[DataMember]
		public UpdateMatrixCostEstimateTemplateFieldsDto[] Requests { get; set; } =
			Array.Empty<UpdateMatrixCostEstimateTemplateFieldsDto>();
	}

	/// <summary>
	/// One element of Requests, carrying a Name, Quantity and Fields together for the template
	/// identified by MatrixCostEstimateTemplateId.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class UpdateMatrixCostEstimateTemplateFieldsDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid MatrixCostEstimateTemplateId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public string Name { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public decimal Quantity { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public MatrixCostEstimateTemplateFields Fields { get; set; }
	}

	[ProtoContract]
	[DataContract]
	public class UpdateMatrixCostEstimateTemplateNameRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid MatrixId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public List<UpdateMatrixCostEstimateTemplateNameDto> UpdateRequests { get; set; } =
			new List<UpdateMatrixCostEstimateTemplateNameDto>();
	}

	/// <summary>
	/// ItemsToAdd holds ReInsert models rather than template DTOs, so callers first convert removed
	/// templates into that form.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class ReInsertMatrixCostEstimateTemplatesRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid MatrixId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public List<MatrixCostEstimateTemplateReInsertModel> ItemsToAdd { get; set; } =
			new List<MatrixCostEstimateTemplateReInsertModel>();
	}

	[ProtoContract]
	[DataContract]
	public class UpdateMatrixCostEstimateTemplateQuantitiesRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid MatrixId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public List<MatrixCostEstimateTemplateQuantityUpdateRequest> UpdateRequests { get; set; } =
			new List<MatrixCostEstimateTemplateQuantityUpdateRequest>();
	}

	/// <summary>
	/// Each RevertRequests entry brings its own Id, TemplateName, Quantity and CostEstimate, all
	/// scoped under this MatrixId.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class MatrixCostEstimateTemplateRevertQuantitiesRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid MatrixId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public List<RevertMatrixCostEstimateTemplateQuantityUpdateRequest> RevertRequests { get; set; } =
			new List<RevertMatrixCostEstimateTemplateQuantityUpdateRequest>();
	}

	[ProtoContract]
	[DataContract]
	public class GetMatrixCostEstimateTemplatesRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid MatrixId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public Guid ProjectId { get; set; }
	}

	[ProtoContract]
	[DataContract]
	public class GetAllMatrixItemsRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid MatrixId { get; set; }
	}

	/// <summary>
	/// Unlike GetAllMatrixItemsRequest, which sends only MatrixId, this one also narrows the query
	/// to the listed MatrixItemIds within that matrix.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class GetMatrixItemsRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid MatrixId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public List<Guid> MatrixItemIds { get; set; } = new List<Guid>();
	}

	/// <summary>
	/// ItemsToPaste uses the clipboard model, so pasted items are checked in the same shape the
	/// clipboard responses return.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class GetMatrixItemConflictsRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid MatrixId { get; set; }

		[ProtoMember(2, OverwriteList = true)]
		[DataMember]
		public List<MatrixItemClipboardModel> ItemsToPaste { get; set; } = new List<MatrixItemClipboardModel>();
	}
}
