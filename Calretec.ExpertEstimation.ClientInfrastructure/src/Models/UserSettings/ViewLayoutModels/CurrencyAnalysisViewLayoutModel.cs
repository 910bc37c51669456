/*
 * Stores currency analysis layout settings in two types. The outer model has a LayoutStore of
 * id-specific layouts, and the per-id model carries only the view id, the version number and an
 * Id.
 */
using PropertyChanged;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class CurrencyAnalysisSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public Guid Id { get; set; }
    }

    public class CurrencyAnalysisViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public CurrencyAnalysisViewLayoutModel()
        {
            // Initialised here so a new model starts with a fresh, non-null store.
            this.IdSpecificViewLayoutModels = new LayoutStore();
        }

        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }
}
