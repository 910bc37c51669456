/*
 * Flattens a ProjectMarginResults into a serializable set of margin figures. Create first calls
 * CalculateTotalMargins to get the per-Guid totals. It then copies each stored figure: the direct
 * and overhead margins from resources without sell rates, and the margin total from resources with
 * sell rates. The risk-and-opportunity, pre-margin adjustment and provisional-sum margins are
 * copied as well, along with the margin total, the post-margin adjustment and the project total.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract, ProtoContract]
    public class ProjectSummaryReportMarginResultsDto
    {
        [DataMember, ProtoMember(1)]
        public Dictionary<System.Guid, decimal> MarginResults { get; set; } = new Dictionary<System.Guid, decimal>();

        [DataMember, ProtoMember(2)]
        public decimal DirectMarginFromResourcesWithoutSellRates { get; set; }

        [DataMember, ProtoMember(3)]
        public decimal OverheadMarginFromResourcesWithoutSellRates { get; set; }

        [DataMember, ProtoMember(4)]
        public decimal RiskAndOpportunitiesMargin { get; set; }

        [DataMember, ProtoMember(5)]
        public decimal PremarginAdjustmentsMargin { get; set; }

        [DataMember, ProtoMember(6)]
        public decimal ProvisionalSumsMargin { get; set; }

        /// <summary>
        /// The only nullable figure here, and a null value on the source is carried through as
        /// null.
        /// </summary>
        [DataMember, ProtoMember(7)]
        public decimal? MarginTotalFromResourcesWithSellRates { get; set; }

        [DataMember, ProtoMember(8)]
        public decimal MarginTotal { get; set; }

        [DataMember, ProtoMember(9)]
        public decimal PostmarginAdjustment { get; set; }

        [DataMember, ProtoMember(10)]
        public decimal ProjectTotal { get; set; }

        /// <summary>
        /// Reads results without a null check, so a null argument throws NullReferenceException.
        /// </summary>
        public static ProjectSummaryReportMarginResultsDto Create(ProjectMarginResults results)
        {
            // Called once, before the object is built. The dictionary it returns replaces the
            // empty default of MarginResults.
            Dictionary<System.Guid, decimal> marginResults = results.CalculateTotalMargins();
            return new ProjectSummaryReportMarginResultsDto()
                {
                    ProjectTotal                              = results.ProjectTotal,
                    MarginResults                             = marginResults,
                    DirectMarginFromResourcesWithoutSellRates = results.DirectMarginFromResourcesWithoutSellRates,
                    OverheadMarginFromResourcesWithoutSellRates = results.OverheadMarginFromResourcesWithoutSellRates,
                    MarginTotalFromResourcesWithSellRates  = results.MarginTotalFromResourcesWithSellRates,
                    MarginTotal                               = results.MarginTotal,
                    PostmarginAdjustment                      = results.PostmarginAdjustment,
                    PremarginAdjustmentsMargin                = results.PremarginAdjustmentsMargin,
                    ProvisionalSumsMargin                     = results.ProvisionalSumsMargin,
                    RiskAndOpportunitiesMargin                = results.RiskAndOpportunitiesMargin,
                };
        }
    }
}
