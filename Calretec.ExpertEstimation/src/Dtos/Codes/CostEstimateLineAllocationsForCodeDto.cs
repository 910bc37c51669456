/*
 * Defines the containers that tie a code to cost estimate lines, grouped resource lines and matrix
 * templates. CostEstimateLineAllocationForCodeDto pairs a parent Guid with an estimate line; its
 * matrix subtype adds MatrixId and reads ParentId as the template id, and the ProtoInclude tag
 * lets a list of base entries carry either type through protobuf-net. Parameterless constructors
 * create empty lists; the others fill the fields at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Attributes;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Codes
{
	[ProtoContract]
	[DataContract]
	public class CostEstimateLineAllocationsForCodeDto
	{
		public CostEstimateLineAllocationsForCodeDto()
		{
			AllocatedCostEstimateLines = new List<CostEstimateLineAllocationForCodeDto>();
		}

		public CostEstimateLineAllocationsForCodeDto(Guid codeId, IEnumerable<CostEstimateLineAllocationForCodeDto> lines)
		{
			CodeId = codeId;
			// ToList copies the sequence, so later changes to the caller's collection do not reach
			// this list; a null sequence makes ToList throw.
			AllocatedCostEstimateLines = lines.ToList();
		}

		[ProtoMember(1)]
		[DataMember]
		public Guid CodeId { get; set; }

		[ProtoMember(2, OverwriteList = true)]
		[DataMember]
		public List<CostEstimateLineAllocationForCodeDto> AllocatedCostEstimateLines { get; set; }
	}

	[ProtoContract]
	[DataContract]
	[ProtoInclude(100001, typeof(MatrixTemplateCostEstimateLineAllocationForCodeDto))]
	public class CostEstimateLineAllocationForCodeDto
	{
		public CostEstimateLineAllocationForCodeDto()
		{

		}

		public CostEstimateLineAllocationForCodeDto(Guid parentId, Guid estimateLineId) 
		{
			ParentId = parentId;
			EstimateLineId = estimateLineId;
		}
		[ProtoMember(1)]
		[DataMember]
		public Guid ParentId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public Guid EstimateLineId { get; set; }
	}

	[ProtoContract]
	[DataContract]
	public class GroupResourceCostEstimateLineAllocationsForCodeDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid CodeId { get; set; }

		[ProtoMember(2, OverwriteList = true)]
		[DataMember]
		public Dictionary<Guid,NestedCollectionDtos.LineAllocationsDto> AllocatedGroupResourceCostEstimateLines { get; set; } = new Dictionary<Guid, NestedCollectionDtos.LineAllocationsDto>();
	}

	[ProtoContract]
	[DataContract]
	public class MatrixCodeAllocationsDto
	{
		public MatrixCodeAllocationsDto()
		{
			MatrixTemplateCodeAllocationsDtos = new List<MatrixTemplateCodeAllocationsDto>();
		}

		public MatrixCodeAllocationsDto(Guid codeId, IEnumerable<MatrixTemplateCodeAllocationsDto> matrixTemplates)
		{
			CodeId = codeId;
			MatrixTemplateCodeAllocationsDtos = matrixTemplates.ToList();
		}

		[ProtoMember(1)]
		[DataMember]
		public Guid CodeId { get; set; }

		/// <summary>
		/// Tag 3 with no tag 2 in this class; tags name fields on the wire and need not be
		/// consecutive.
		/// </summary>
		[ProtoMember(3, OverwriteList = true)]
		[DataMember]
		public List<MatrixTemplateCodeAllocationsDto> MatrixTemplateCodeAllocationsDtos { get; set; }
	}

	[ProtoContract]
	[DataContract]
	public class MatrixTemplateCodeAllocationsDto
	{
		public MatrixTemplateCodeAllocationsDto()
		{
			MatrixTemplateIds = new List<Guid>();
		}

		public MatrixTemplateCodeAllocationsDto(Guid matrixId, List<Guid> matrixTemplateIds)
		{
			MatrixId = matrixId;
			// Keeps the caller's list itself, unlike the constructors that call ToList, so changes
			// to it show here.
			MatrixTemplateIds = matrixTemplateIds;
		}
		[ProtoMember(1)]
		[DataMember]
		public Guid MatrixId { get; set; }

		[ProtoMember(2, OverwriteList = true)]
		[DataMember]
		public List<Guid> MatrixTemplateIds { get; set; }
	}	
	[ProtoContract]
	[DataContract]
	public class MatrixTemplateCostEstimateLineAllocationForCodeDto : CostEstimateLineAllocationForCodeDto
	{
		public MatrixTemplateCostEstimateLineAllocationForCodeDto()
		{

		}
		/// <summary>
		/// Passes matrixTemplateId as ParentId: new(M, T, L) gives ParentId T, EstimateLineId L and
		/// MatrixId M, and MatrixTemplateId then reads T.
		/// </summary>
		public MatrixTemplateCostEstimateLineAllocationForCodeDto(Guid matrixId, Guid matrixTemplateId, Guid estimateLineId) : base(matrixTemplateId, estimateLineId)
		{
			MatrixId = matrixId;
		}

		/// <summary>
		/// Read-only alias with no tag, so the template id crosses the wire only as ParentId.
		/// </summary>
		public Guid MatrixTemplateId => ParentId;
		[ProtoMember(3)]
		[DataMember]
		public Guid MatrixId { get; set; }
	}
}
