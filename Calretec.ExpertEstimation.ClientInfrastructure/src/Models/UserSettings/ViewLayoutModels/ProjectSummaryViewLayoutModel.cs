/*
 * Records which rate columns are shown, the selected unit as a string and whether anticipated
 * total rows are visible; all flags start false on a new instance.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class ProjectSummaryViewLayoutModel : IViewLayoutModel
    {
        public Guid ViewId { get; set; }

        public string VersionNumber { get; set; }

        public bool DirectTotalRateColumnVisible { get; set; }

        public bool TotalCostRateColumnVisible { get; set; }

        public bool ProjectTotalRateColumnVisible { get; set; }

        public string SelectedUnit { get; set; }

        public bool AnticipatedTotalRowsVisible { get; set; }
    }
}
