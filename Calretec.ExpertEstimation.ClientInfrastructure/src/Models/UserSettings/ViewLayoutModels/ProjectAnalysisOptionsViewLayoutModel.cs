/*
 * Holds project analysis options per id. Each per-id model keeps flags for hiding zero-value
 * summary items and for showing pre-adjustment, provisional sum, post-adjustment and risk and
 * opportunity details, plus a list of grouping customisations. The outer model owns a LayoutStore
 * for these id-specific entries.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.Project;
using PropertyChanged;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class ProjectAnalysisOptionsSpecificIdViewLayoutModel : IViewLayoutModel, IAmASpecificIdViewLayoutModel
    {
        public ProjectAnalysisOptionsSpecificIdViewLayoutModel()
        {
            // Starts as an empty list so customisations can be added without a null check.
            this.Customisations = new List<GroupingCustomisationModel>();
        }

        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        /// <summary>
        /// None of the five flags has an initialiser, so each is false on a new instance.
        /// </summary>
        public Boolean HideZeroValueSummaryItems { get; set; }
        public Boolean ShowPreAdjustmentDetails { get; set; }
        public Boolean ShowProvisionalSumDetails { get; set; }
        public Boolean ShowPostAdjustmentDetails { get; set; }
        public Boolean ShowRiskOpportunitiesDetails { get; set; }
        public List<GroupingCustomisationModel> Customisations { get; set; }
        public Guid Id { get; set; }
    }

    public class ProjectAnalysisOptionsViewLayoutModel : IViewLayoutModel, IHaveIdSpecificViewLayoutModels
    {
        public ProjectAnalysisOptionsViewLayoutModel()
        {
            // Created in the constructor so the store exists from construction onward.
            this.IdSpecificViewLayoutModels = new LayoutStore();
        }

        public Guid ViewId { get; set; }
        public String VersionNumber { get; set; }
        public LayoutStore IdSpecificViewLayoutModels { get; set; }
    }
}
