/*
 * Holds pie chart options layouts. The outer model owns a LayoutStore of id-specific layouts, and
 * each per-id model carries just the view id, the version number and an Id.
 */
using PropertyChanged;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class PieChartOptionsSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public Guid Id { get; set; }
    }

    public class PieChartOptionsViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public PieChartOptionsViewLayoutModel()
        {
            // Set up front so callers never find a null store on a new model.
            this.IdSpecificViewLayoutModels = new LayoutStore();
        }

        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }
}
