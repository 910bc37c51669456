/*
 * Carries a base resource's calculation result over protobuf-net and data-contract serialization.
 * It adds unit, resource type, folder id and an optional sell-rate margin to the fields of
 * ResourceResultDto. ForBaseResource builds one from any IResourceCalculationResult. Values that
 * only IBaseResourceCalculationResult exposes are read through a cast, so they stay null when the
 * source is not of that kind.
 */
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources
{
	[ProtoContract]
	[DataContract]
	[System.Serializable]
	public class BaseResourceResultDto : ResourceResultDto, IBaseResourceCalculationResult
	{
		[ProtoMember(1)]
		[DataMember]
		public string Unit { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public ResourceType ResourceType { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public System.Guid FolderId { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public decimal? MarginPerUnitIfUsingSellRate { get; set; }

		/// <summary>
		/// A null calculationResult throws NullReferenceException at the first property read, since
		/// no guard precedes the initializer.
		/// </summary>
		public static BaseResourceResultDto ForBaseResource(IResourceCalculationResult calculationResult)
		{
			// The as cast gives null rather than throwing when the source lacks the base-result
			// interface, and the ?. reads below then leave those two properties null.
			var baseResourceCalculationResult = calculationResult as IBaseResourceCalculationResult;

			// CostEstimateLineSummaries is not copied from the source; each result starts with a
			// new empty list for the caller to fill.
			var dto = new BaseResourceResultDto
			{
				Id = calculationResult.Id,
				Name = calculationResult.Name,
				Unit = calculationResult.Unit,
				ResourceType = calculationResult.ResourceType,
				FolderId = calculationResult.FolderId,
				CalculatedRate = calculationResult.CalculatedRate,
				ResourceCalculationResult = baseResourceCalculationResult?.ResourceCalculationResult,
				ResourceUsage = calculationResult.ResourceUsage,
				RateLastChanged = calculationResult.RateLastChanged,
				CostEstimateLineSummaries = new List<CostEstimateLineSummaryDto>(),
				MarginPerUnitIfUsingSellRate = baseResourceCalculationResult?.MarginPerUnitIfUsingSellRate,
				CarbonFactorUsage = calculationResult.CarbonFactorUsage,
			};

			return dto;
		}
	}
}
