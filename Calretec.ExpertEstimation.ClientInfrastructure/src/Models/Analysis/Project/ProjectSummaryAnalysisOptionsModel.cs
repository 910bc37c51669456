/*
 * Holds the user's project summary analysis options: display switches, per-heading grouping
 * customisations, chosen units and factors, and per-item cell colours. It is marked as a type the
 * user preference store handles.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.Project
{
    public class ProjectSummaryAnalysisOptionsModel : IUserPreferenceStoreType
    {
        /// <summary>
        /// Only Customisations and UnitSelection start as empty lists. FactorSelection and
        /// CellColourConfigurations stay null until they are assigned.
        /// </summary>
        public ProjectSummaryAnalysisOptionsModel()
        {
            Customisations = new List<GroupingCustomisationModel>();
            UnitSelection = new List<string>();
        }

        public bool HideZeroValueSummaryItems { get; set; }

        public bool ShowProvisionalSumDetails { get; set; }

        public bool ShowPostAdjustmentDetails { get; set; }

        public bool ShowRiskOpportunitiesDetails { get; set; }

        public bool ShowPreAdjustmentDetails { get; set; }

        /// <summary>
        /// The list is typed as the base model. Heading subtypes stored here rely on that model's
        /// XmlInclude attributes to serialize.
        /// </summary>
        public List<GroupingCustomisationModel> Customisations { get; set; }
        public List<string> UnitSelection { get; set; }
        public List<IHaveIdAndName> FactorSelection { get; set; }

        /// <summary>
        /// Colour customisations per Project Analysis item
        /// </summary>
        public List<ProjectAnalysisItemCellColourConfigurationModel> CellColourConfigurations { get; set; }
    }
}
