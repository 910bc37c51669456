using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Projects;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;


namespace Calretec.ExpertEstimation.Dtos.ProjectSummary
{
	/// <summary>
	/// Carries ProtoContract but no DataContract, so DataContractSerializer treats the DataMember
	/// attributes as an opt-in contract only if the type is marked; protobuf field numbers 1 to 26
	/// must stay fixed once shipped.
	/// </summary>
	[ProtoContract]
	public class ProjectEstimatedCostsDto
	{
		public ProjectEstimatedCostsDto() { }

		/// <summary>
		/// Non-overhead costs from Calretec resources, grouped and split by Calretec 
		/// resource type.  This is the costs that Calretec can modelled from the entered
		/// resources.
		/// </summary>
		/// <remarks>
		/// In the database, this is "proj_estimate_sum".
		/// </remarks>
		[DataMember, ProtoMember(1)] public decimal DirectTotal { get; set; }

		/// <remarks>
		/// In the database, this is "proj_estimate_total_with_esc".
		/// </remarks>
		[DataMember, ProtoMember(2)] public decimal DirectTotalIncludingEscalation { get; set; }

		/// <remarks>
		/// In the database, this is "proj_estimate_sum_anticipated"
		/// </remarks>
		[DataMember, ProtoMember(3)] public decimal DirectAnticipatedTotal { get; set; }

		/// <remarks>
		/// In the database, this is "proj_estimate_sum_total_with_anticipated"
		/// </remarks>
		[DataMember, ProtoMember(4)] public decimal DirectTotalIncludingAnticipated { get; set; }


		/// <remarks>
		/// In the database, this is "proj_estimate_overhead"
		/// </remarks>
		[DataMember, ProtoMember(5)] public decimal OverheadTotal { get; set; }

		/// <remarks>
		/// In the database, this is "proj_ohd_total_with_esc".
		/// </remarks>
		[DataMember, ProtoMember(6)] public decimal OverheadTotalIncludingEscalation { get; set; }

		/// <remarks>
		/// In the database, this is "proj_ohd_total_with_anticipated".
		/// </remarks>
		[DataMember, ProtoMember(7)] public decimal OverheadTotalIncludingAnticipated { get; set; }

		/// <remarks>
		/// In the database, this is "proj_ohd_anticipated".
		/// </remarks>
		[DataMember, ProtoMember(8)] public decimal OverheadAnticipatedTotal { get; set; }

		/// <remarks>
		/// In the database, this is "proj_ra_total" 
		/// </remarks>
		[DataMember, ProtoMember(9)] public decimal RiskAndOpportunitiesTotal { get; set; }

		/// <remarks>
		/// In the database, this is "proj_pm_adjustments_sum" 
		/// </remarks>
		[DataMember, ProtoMember(10)] public decimal PremarginAdjustmentsTotal { get; set; }

		/// <remarks>
		/// In the database, this is "proj_estimate_resource_type"
		/// </remarks>
		[DataMember, ProtoMember(11, OverwriteList = true)] public Dictionary<Enums.ResourceType, ResourceTypeEstimatedCosts> ResourceTypeCosts { get; set; } = new Dictionary<Enums.ResourceType, ResourceTypeEstimatedCosts>();

		/// <remarks>
		/// In the database, this is "proj_resource_usage"
		/// </remarks>
		[DataMember, ProtoMember(12)] public Calculations.CalculatedEntities.ResourceUsage ResourceUsage { get; set; }

		/// <remarks>
		/// In the database, this is "item_usage"
		/// </remarks>
		[DataMember, ProtoMember(13)] public Calculations.CalculatedEntities.MatrixItemUsage MatrixItemUsage { get; set; }


		/// <summary>
		/// These totals have private setters, so only UpdateFromModel fills them; object
		/// initializers outside the class cannot set them.
		/// </summary>
		[DataMember, ProtoMember(14)] public decimal DirectTotalFromResourcesWithSellRates { get; private set; }
		[DataMember, ProtoMember(15)] public decimal DirectTotalFromResourcesWithoutSellRates { get; private set; }
		[DataMember, ProtoMember(16)] public decimal OverheadTotalFromResourcesWithSellRates { get; private set; }
		[DataMember, ProtoMember(17)] public decimal OverheadTotalFromResourcesWithoutSellRates { get; private set; }
		[DataMember, ProtoMember(18)] public decimal DirectEscalationTotal { get; private set; }
		[DataMember, ProtoMember(19)] public decimal OverheadEscalationTotal { get; private set; }
		[DataMember, ProtoMember(20)] public decimal TotalEscalation { get; private set; }

		[DataMember, ProtoMember(21)] public decimal Subtotal { get; private set; }
		[DataMember, ProtoMember(22)] public decimal Total { get; private set; }
		[DataMember, ProtoMember(23)] public decimal TotalWithSell { get; private set; }
		[DataMember, ProtoMember(24)] public decimal TotalWithoutSell { get; private set; }
		[DataMember, ProtoMember(25)] public decimal TotalIncludingEscalation { get; private set; }
		[DataMember, ProtoMember(26)] public decimal TotalIncludingAnticipated { get; private set; }

		/// <summary>
		/// Copies the derived totals that the public setters cannot take. Any new private-set total
		/// must be added here or it stays zero after ToDto.
		/// </summary>
		public void UpdateFromModel(Calculations.CalculatedEntities.ProjectEstimatedCosts costs)
		{
			Subtotal = costs.Subtotal;
			Total = costs.Total;
			TotalWithSell = costs.TotalWithSell;
			TotalWithoutSell = costs.TotalWithoutSell;
			TotalIncludingAnticipated = costs.TotalIncludingAnticipated;
			TotalIncludingEscalation = costs.TotalIncludingEscalation;
			TotalEscalation = costs.TotalEscalation;
			OverheadTotalFromResourcesWithSellRates = costs.OverheadTotalFromResourcesWithSellRates;
			OverheadTotalFromResourcesWithoutSellRates = costs.OverheadTotalFromResourcesWithoutSellRates;
			OverheadEscalationTotal = costs.OverheadEscalationTotal;
			DirectTotalFromResourcesWithSellRates = costs.DirectTotalFromResourcesWithSellRates;
			DirectTotalFromResourcesWithoutSellRates = costs.DirectTotalFromResourcesWithoutSellRates;
			DirectEscalationTotal = costs.DirectEscalationTotal;
		}
	}

	public static class ProjectEstimatedCostsExtensions
	{
		public static ProjectEstimatedCostsDto ToDto(this Calculations.CalculatedEntities.ProjectEstimatedCosts costs)
		{
			// The initializer sets the public totals, then UpdateFromModel fills the private-set
			// ones; both steps are needed for a complete DTO.
			var dto = new ProjectEstimatedCostsDto()
			{
				DirectTotal = costs.DirectTotal,
				DirectTotalIncludingEscalation = costs.DirectTotalIncludingEscalation,
				DirectTotalIncludingAnticipated = costs.DirectTotalIncludingAnticipated,
				DirectAnticipatedTotal = costs.DirectAnticipatedTotal,

				OverheadTotal = costs.OverheadTotal,
				OverheadTotalIncludingEscalation = costs.OverheadTotalIncludingEscalation,
				OverheadTotalIncludingAnticipated = costs.OverheadTotalIncludingAnticipated,
				OverheadAnticipatedTotal = costs.OverheadAnticipatedTotal,

				ResourceTypeCosts = costs.ResourceTypeCosts,
				ResourceUsage = costs.ResourceUsage,
				MatrixItemUsage = costs.MatrixItemUsage,

				RiskAndOpportunitiesTotal = costs.RiskAndOpportunitiesTotal,
				PremarginAdjustmentsTotal = costs.PremarginAdjustmentsTotal,
			};

			// The dictionary and usage objects are assigned by reference, so the DTO and the model
			// share them after this call.
			dto.UpdateFromModel(costs);
			return dto;
		}
	}
}
