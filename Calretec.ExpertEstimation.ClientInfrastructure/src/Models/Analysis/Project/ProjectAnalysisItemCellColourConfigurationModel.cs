/*
 * Holds optional primary and secondary cell colours for each column of one project analysis
 * summary item. It reports whether none of those colours departs from the default.
 */
using System.Windows.Media;
using Calretec.ExpertEstimation.Constants;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.Project
{
    public class ProjectAnalysisItemCellColourConfigurationModel
    {
        /// <summary>
        /// E.g, Total Direct Cost, Overhead, Project Risk Opportunity Value, Contract Value
        /// </summary>
        public string SummaryItemIdentifier { get; set; }

        /// <summary>
        /// e.g, the "Name" column   
        /// </summary>
        public Color? NamePrimaryColour { get; set; }

        /// <summary>
        /// Each column has a primary and a secondary colour. A null value means no colour is set
        /// for that slot.
        /// </summary>
        public Color? NameSecondaryColour { get; set; }

        public Color? LabourPrimaryColour { get; set; }

        public Color? LabourSecondaryColour { get; set; }

        public Color? MaterialPrimaryColour { get; set; }

        public Color? MaterialSecondaryColour { get; set; }

        public Color? PlantPrimaryColour { get; set; }

        public Color? PlantSecondaryColour { get; set; }

        public Color? SubcontractPrimaryColour { get; set; }

        public Color? SubcontractSecondaryColour { get; set; }

        public Color? OtherPrimaryColour { get; set; }

        public Color? OtherSecondaryColour { get; set; }

        public Color? TotalPrimaryColour { get; set; }

        public Color? TotalSecondaryColour { get; set; }

        public Color? PercentDirectTotalPrimaryColour { get; set; }

        public Color? PercentDirectTotalSecondaryColour { get; set; }

        public Color? PercentTotalCostPrimaryColour { get; set; }

        public Color? PercentTotalCostSecondaryColour { get; set; }

        public Color? PercentContractValuePrimaryColour { get; set; }

        public Color? PercentContractValueSecondaryColour { get; set; }

        public Color? PercentParentValuePrimaryColour { get; set; }

        public Color? PercentParentValueSecondaryColour { get; set; }

        /// <summary>
        /// This is true only when all 22 colour properties count as uncoloured.
        /// SummaryItemIdentifier is not considered. Example: setting just TotalSecondaryColour to a
        /// visible colour makes it false, while setting it to DefaultTransparent keeps it true.
        /// </summary>
        public bool HasDefaultColouring
        {
            get
            {
                return HasNoColour(NamePrimaryColour)
                       && HasNoColour(NameSecondaryColour)

                       && HasNoColour(LabourPrimaryColour)
                       && HasNoColour(LabourSecondaryColour)

                       && HasNoColour(MaterialPrimaryColour)
                       && HasNoColour(MaterialSecondaryColour)

                       && HasNoColour(PlantPrimaryColour)
                       && HasNoColour(PlantSecondaryColour)

                       && HasNoColour(SubcontractPrimaryColour)
                       && HasNoColour(SubcontractSecondaryColour)

                       && HasNoColour(OtherPrimaryColour)
                       && HasNoColour(OtherSecondaryColour)

                       && HasNoColour(TotalPrimaryColour)
                       && HasNoColour(TotalSecondaryColour)

                       && HasNoColour(PercentDirectTotalPrimaryColour)
                       && HasNoColour(PercentDirectTotalSecondaryColour)

                       && HasNoColour(PercentTotalCostPrimaryColour)
                       && HasNoColour(PercentTotalCostSecondaryColour)

                       && HasNoColour(PercentContractValuePrimaryColour)
                       && HasNoColour(PercentContractValueSecondaryColour)

                       && HasNoColour(PercentParentValuePrimaryColour)
                       && HasNoColour(PercentParentValueSecondaryColour);
            }
        }

        /// <summary>
        /// A null colour counts as no colour. A set colour counts as no colour only when it equals
        /// CommonConstants.DefaultTransparent.
        /// </summary>
        private bool HasNoColour(Color? color)
        {
            return color.HasValue ? color == CommonConstants.DefaultTransparent : true;
        }
    }
}
