/*
 * Holds escalation schedule item analysis options per id. Each per-id model records whether the
 * direct cost schedule is selected, and the outer model owns a LayoutStore for these id-specific
 * entries.
 */
using PropertyChanged;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class EscalationScheduleItemAnalysisOptionsSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel
    {
        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public Guid Id { get; set; }
        /// <summary>
        /// Initialised to true, so a newly created entry has the direct cost schedule selected
        /// until something sets it otherwise.
        /// </summary>
        public Boolean IsDirectCostScheduleSelected { get; set; } = true;
    }

    public class EscalationScheduleItemAnalysisOptionsViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public EscalationScheduleItemAnalysisOptionsViewLayoutModel()
        {
            this.IdSpecificViewLayoutModels = new LayoutStore();
        }

        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }
}
