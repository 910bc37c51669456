/*
 * Holds saved layout settings for cost flow options. The outer model keeps a LayoutStore for
 * id-specific layouts. The per-id model carries only the view id, the version number and its own
 * Id.
 */
using PropertyChanged;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class CostFlowOptionsViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public CostFlowOptionsViewLayoutModel()
        {
            // Created in the constructor so a new model never starts with a null store. The public
            // setter can still replace it, including with null.
            this.IdSpecificViewLayoutModels = new LayoutStore();
        }

        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }

    public class CostFlowSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public Guid Id { get; set; }
    }
}
