/*
 * Data contracts for matrix calculation results and for edits to matrix cost estimate templates,
 * each marked for both protobuf-net (numbered tags) and DataContract serialization. Results nest
 * three levels: a dictionary keyed by matrix name, then one result per matrix, then a list of
 * per-item results. The usage types pair a MatrixItemUseInProjectDto with that item's calculation
 * result. The revert and rename types are the list elements of request types in the Query
 * namespace.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.CostSchedules;

namespace Calretec.ExpertEstimation.Dtos.Matrices
{
	[ProtoContract]
	[DataContract]
	public class MatrixResultsDto
	{
		/// <summary>
		/// Keyed by matrix name, so two matrices sharing a name cannot both appear; OverwriteList
		/// makes deserialization replace the initializer's empty dictionary rather than add to it.
		/// </summary>
		[ProtoMember(1, OverwriteList = true)]
		[DataMember]
		public Dictionary<string, MatrixCalculationResultDto> ResultsByMatrixName { get; set; } = new Dictionary<string, MatrixCalculationResultDto>();
	}

	[ProtoContract]
	[DataContract]
	public class MatrixCalculationResultDto
	{
		[ProtoMember(1, OverwriteList = true)]
		[DataMember]
		public List<MatrixItemCalculationResultDto> Results { get; set; } = new List<MatrixItemCalculationResultDto>();
	}

	[ProtoContract]
	[DataContract]
	public class MatrixItemCalculationResultDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid Id { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public string MatrixItemName { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public decimal Quantity { get; set; }

		/// <summary>
		/// Nullable, so a missing rate stays distinct from a rate of zero, while Quantity is not
		/// nullable and defaults to 0.
		/// </summary>
		[ProtoMember(4)]
		[DataMember]
		public decimal? CalculatedRate { get; set; }

		[ProtoMember(5)]
		[DataMember]
		public ResourceUsageDto ResourceUsage { get; set; }

		/// <summary>
		/// Keyed by Guid, each key holding one decimal output value for this item.
		/// </summary>
		[ProtoMember(6, OverwriteList = true)]
		[DataMember]
		public Dictionary<Guid, decimal> OutputAttributeValues { get; set; } = new Dictionary<Guid, decimal>();

		[ProtoMember(7, OverwriteList = true)]
		[DataMember]
		public List<CostEstimateLineSummaryDto> CostEstimateLineSummaries { get; set; } = new List<CostEstimateLineSummaryDto>();
	}

	[ProtoContract]
	[DataContract]
	public class MatrixCostEstimateTemplateUsagesDto
	{
		[ProtoMember(1, OverwriteList = true)]
		[DataMember]
		public List<MatrixCostEstimateTemplateUsageDto> MatrixItemUsages { get; set; } =
			new List<MatrixCostEstimateTemplateUsageDto>();
	}

	[ProtoContract]
	[DataContract]
	public class MatrixCostEstimateTemplateUsageDto
	{
		[ProtoMember(1)]
		[DataMember]
		public MatrixItemUseInProjectDto Usage { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public MatrixItemCalculationResultDto MatrixItemResult { get; set; }
	}

	/// <summary>
	/// Element type of MatrixCostEstimateTemplateRevertQuantitiesRequest.RevertRequests; each entry
	/// identifies one template by Id and carries the Quantity and CostEstimate sent with it.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class RevertMatrixCostEstimateTemplateQuantityUpdateRequest
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid Id { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public string TemplateName { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public decimal Quantity { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public CostEstimateOfProratedUpdate CostEstimate { get; set; }
	}

	/// <summary>
	/// Element type of UpdateMatrixCostEstimateTemplateNameRequest.UpdateRequests, pairing one
	/// template id with one new name.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class UpdateMatrixCostEstimateTemplateNameDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid MatrixCostEstimateTemplateId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public string Name { get; set; }
	}
}
