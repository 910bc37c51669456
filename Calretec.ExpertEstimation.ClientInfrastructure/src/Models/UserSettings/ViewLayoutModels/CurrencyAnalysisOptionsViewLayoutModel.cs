/*
 * Holds currency analysis options layouts. The per-id model pairs an Id with a flag for showing
 * currency values as base currency, and the outer model owns a LayoutStore for id-specific
 * entries.
 */
using PropertyChanged;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class CurrencyAnalysisOptionsSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public Guid Id { get; set; }
        /// <summary>
        /// Has no initialiser, so it is false on a new instance.
        /// </summary>
        public Boolean ShowCurrencyValueAsBaseCurrency { get; set; }
    }

    public class CurrencyAnalysisOptionsViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public CurrencyAnalysisOptionsViewLayoutModel()
        {
            // Created up front so callers can use the store as soon as the model exists.
            this.IdSpecificViewLayoutModels = new LayoutStore();
        }

        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }
}
