/*
 * Describes one row of a resource list, built from a resource DTO and a usage figure.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate
{
    using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
    using Calretec.ExpertEstimation.Dtos.Reports.Resources;
    using Calretec.ExpertEstimation.Modules.Reports.Interfaces;

    public class ResourceListItemModel
    {
        /// <summary>
        /// Every member is read from resource, so a null resource throws here.
        /// </summary>
        public ResourceListItemModel(ResourceForReportDto resource, decimal usage)
        {
            this.Name = resource.ResourceName;
            // The resource type is stored as its display name rather than the enum value.
            this.ResourceType = resource.ResourceType.GetDisplayName();
            this.Usage = usage;
            this.Unit = resource.Unit;
            this.Rate = resource.CalculatedRate;
            // Total is usage times the calculated rate; for example, usage 2.5 at rate 40 gives
            // 100.
            this.Total = usage * resource.CalculatedRate;
        }

        public string ResourceType { get; set; }

        public string Name { get; set; }

        public decimal? Usage { get; set; }

        public string Unit { get; set; }

        public decimal? Rate { get; set; }

        public decimal? Total { get; set; }
    }
}
