/*
 * Stores the saved layout of a cost flow view as a view id, a version number and a LayoutStore of
 * id-specific layouts.
 */
using PropertyChanged;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class CostFlowViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public CostFlowViewLayoutModel()
        {
            // Initialised here so the store exists before any id-specific layout is added to it.
            this.IdSpecificViewLayoutModels = new LayoutStore();
        }

        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }
}
