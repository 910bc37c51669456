/*
 * Describes save points and the result figures captured with each. A ProjectSavePointDto holds the
 * identity, name, description, creation time, attachment size and a SavePointValuesDto, which
 * nests groups of cost, margin and metric results. The cost results break down further into
 * entries per resource type, and the metric results into named values. ProjectSavePointsInfoDto
 * pairs a list of save points with a lock record id, and UpdateProjectSavePointsRequestDto wraps a
 * list of them. Every class carries both protobuf-net and DataContract attributes.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectSavePoints
{
	[ProtoContract, DataContract]
	public class ProjectSavePointDto
	{
		public ProjectSavePointDto()
		{
		}

		[ProtoMember(1), DataMember]
		public Guid Id { get; set; }

		[ProtoMember(2), DataMember]
		public string Name { get; set; }
		[ProtoMember(3), DataMember]
		public string Description { get; set; }
		[ProtoMember(4), DataMember]
		public DateTimeOffset UtcCreatedDate { get; set; }

		/// <summary>
		/// Results is a nested reference that may be null, and each of its groups may be null as
		/// well.
		/// </summary>
		[ProtoMember(5), DataMember]
		public SavePointValuesDto Results { get; set; }

		/// <summary>
		/// Because this is an int, it can hold sizes up to int.MaxValue bytes.
		/// </summary>
		[ProtoMember(6), DataMember]
		public int AttachmentByteLength { get; set; }

		[ProtoMember(7), DataMember]
		public bool IncludesPreviousSavePoints { get; set; }
	}

	[ProtoContract, DataContract]
	public class SavePointValuesDto
	{
		public SavePointValuesDto()
		{
		}

		/// <summary>
		/// The totals are nullable decimals, so a figure that was never recorded stays distinct
		/// from a recorded zero.
		/// </summary>
		[ProtoMember(1), DataMember]
		public decimal? ProjectTotal { get; set; }

		[ProtoMember(2), DataMember]
		public decimal? PostmarginAdjustmentsTotal { get; set; }

		[ProtoMember(3), DataMember]
		public decimal? ProvisionalSumTotal { get; set; }

		[ProtoMember(4), DataMember]
		public SavePointEstimatedCostResultsDto CostResults { get; set; }

		[ProtoMember(5), DataMember]
		public SavePointMarginResultsDto MarginResults { get; set; }

		[ProtoMember(6, OverwriteList = true), DataMember] 
		public SavePointMetricResultsDto MetricResults { get; set; }
	}

	[ProtoContract, DataContract]
	public class SavePointEstimatedCostResultsDto
	{
		/// <summary>
		/// Its numbered fields match those of ProjectEstimatedCostsDto, but each figure is
		/// nullable.
		/// </summary>
		public SavePointEstimatedCostResultsDto() { }

		/// <remarks>
		/// In the database, this is "proj_estimate_sum".
		/// </remarks>
		[ProtoMember(1), DataMember] public decimal? DirectTotal { get; set; }

		/// <remarks>
		/// In the database, this is "proj_estimate_overhead"
		/// </remarks>
		[ProtoMember(2), DataMember] public decimal? OverheadTotal { get; set; }

		/// <remarks>
		/// In the database, this is "proj_ra_total" 
		/// </remarks>
		[ProtoMember(3), DataMember] public decimal? RiskAndOpportunitiesTotal { get; set; }

		/// <remarks>
		/// In the database, this is "proj_pm_adjustments_sum" 
		/// </remarks>
		[ProtoMember(4), DataMember] public decimal? PremarginAdjustmentsTotal { get; set; }


		/// <summary>
		/// TotalCost has no database remark, unlike the totals around it.
		/// </summary>
		[ProtoMember(5), DataMember] public decimal? TotalCost { get; set; }


		/// <remarks>
		/// In the database, this is "proj_estimate_resource_type"
		/// </remarks>
		[ProtoMember(6, OverwriteList = true), DataMember] public List<SavePointResourceTypeEstimatedCostResultsDto> ResourceTypeCostResults { get; set; } = new List<SavePointResourceTypeEstimatedCostResultsDto>();
	}

	[ProtoContract, DataContract]
	public class SavePointResourceTypeEstimatedCostResultsDto
	{
		public SavePointResourceTypeEstimatedCostResultsDto() { }

		/// <summary>
		/// Names the resource type that this entry's direct and overhead totals belong to.
		/// </summary>
		[ProtoMember(1), DataMember] public Enums.ResourceType Type { get; set; }
		[ProtoMember(2), DataMember] public decimal? DirectTotal { get; set; }
		[ProtoMember(3), DataMember] public decimal? OverheadTotal { get; set; }
	}

	[ProtoContract, DataContract]
	public class SavePointMarginResultsDto
	{
		public SavePointMarginResultsDto() { }

		[ProtoMember(1), DataMember] public decimal? MarginTotal { get; set; }
		/// <summary>
		/// Keeps the margin from resources that have sell rates apart from the overall margin.
		/// </summary>
		[ProtoMember(2), DataMember] public decimal? MarginTotalFromResourcesWithSellRates { get; set; }
	}

	[ProtoContract, DataContract]
	public class SavePointMetricResultsDto
	{
		public SavePointMetricResultsDto() { }

		/// <summary>
		/// Defaults to an empty array, and OverwriteList tells protobuf-net to replace that array
		/// on deserialization instead of appending to it.
		/// </summary>
		[ProtoMember(1, OverwriteList = true), DataMember] public SavePointMetricResultDto[] Results { get; set; } = Array.Empty<SavePointMetricResultDto>();
	}

	[ProtoContract, DataContract]
	public class SavePointMetricResultDto
	{
		[DataMember, ProtoMember(1)] public string MetricName { get; set; }
		[DataMember, ProtoMember(2)] public Enums.Metrics.MetricResultType ResultType { get; set; }
		/// <summary>
		/// Unlike the nullable totals, Result is a plain decimal, so a missing value reads as 0.
		/// </summary>
		[DataMember, ProtoMember(3)] public decimal Result { get; set; }
	}


	[ProtoContract, DataContract]
	public class ProjectSavePointsInfoDto 
	{
		public ProjectSavePointsInfoDto()
		{

		}

		/// <summary>
		/// The lock record id travels beside the list of save points.
		/// </summary>
		[ProtoMember(1), DataMember]
		public Guid LockRecordId { get; set; }


		/// <summary>
		/// The list starts empty, so a response with no save points yields an empty list rather
		/// than null.
		/// </summary>
		[ProtoMember(2), DataMember]
		public List<ProjectSavePointDto> ProjectSavePoints { get; set; } = new List<ProjectSavePointDto>();
	}

	[ProtoContract, DataContract]
	public class UpdateProjectSavePointsRequestDto
	{
		public UpdateProjectSavePointsRequestDto()
		{

		}

		/// <summary>
		/// Its list also starts empty rather than null.
		/// </summary>
		[ProtoMember(1), DataMember]
		public List<ProjectSavePointDto> SavePoints { get; set; } = new List<ProjectSavePointDto>();
	}
}
