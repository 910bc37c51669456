/*
 * Holds the saved settings of one analysis view: which detail sections and zero-value summary rows
 * are shown, plus cell colourings, grouping customisations and the selected units and factors, on
 * top of the identity, version and grid layout kept by the base class.
 */
using System;

using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.Project;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis
{
    public sealed class AnalysisConfigurationStorageModel : ConfigurationStorageModelBase
    {
        public bool HideZeroValueSummaryItems { get; set; }

        public bool ShowPostAdjustmentDetails { get; set; }

        public bool ShowPreAdjustmentDetails { get; set; }

        public bool ShowProvisionalSumDetails { get; set; }

        public bool ShowRiskOpportunitiesDetails { get; set; }

        /// <summary>
        /// The collections start as empty arrays, not null.
        /// </summary>
        public ProjectAnalysisItemCellColourConfigurationModel[] CellColourings { get; set; } = Array.Empty<ProjectAnalysisItemCellColourConfigurationModel>();

        public GroupingCustomisationStorageModel[] Customisations { get; set; } = Array.Empty<GroupingCustomisationStorageModel>();

        public string[] SelectedUnits { get; set; } = Array.Empty<string>();

        public string[] SelectedFactors { get; set; } = Array.Empty<string>();
    }
}
