/*
 * Holds the options a user picks for the project analysis report: signature names, chosen units
 * and factors, zero-value and currency summary filters, grouping customisations, per-item cell
 * colours and four adjustment-detail flags. Each settable property on the main class stores its
 * value and raises the inherited NotifyOfPropertyChange only when the new value differs, so
 * repeated writes of the same value cause no refresh in bound views. The two plain classes at the
 * end raise no notifications; they are value holders for the Customisations and ItemColours lists,
 * and the grouping one can be filled by copying a GroupingCustomisationModel.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.Project;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ProjectSummary;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ProjectAnalysis
{
    /// <summary>
    /// Report display options view model
    /// </summary>
    public class ProjectAnalysisReportDisplayOptionsModel : ReportDisplayOptionsModel
    {
        #region Properties
        /// <summary>
        /// Get-only and created with the object, so it is never null and is never replaced; views
        /// learn of added or removed names through the collection's own change events, not a
        /// property notification.
        /// </summary>
        public ObservableCollection<ProjectSummaryReportSignatureModel> Signatures { get; } = new ObservableCollection<ProjectSummaryReportSignatureModel>();

        public bool ShowSignatures
        {
            get => showSignatures;
            set
            {
                if (Equals(showSignatures, value))
                    return;

                showSignatures = value;
                NotifyOfPropertyChange(nameof(ShowSignatures));
            }
        }

        /// <summary>
        /// Arrays do not override Equals, so this check compares references: assigning a new array
        /// with the same strings still notifies, while changing an element of the current array in
        /// place raises nothing. Starts as an empty array, not null.
        /// </summary>
        public string[] SelectedUnits
        {
            get => selectedUnits;
            set
            {
                if (Equals(selectedUnits, value))
                    return;

                selectedUnits = value;
                NotifyOfPropertyChange(nameof(SelectedUnits));
            }
        }

        /// <summary>
        /// Same reference-based check and empty-array start as SelectedUnits.
        /// </summary>
        public string[] SelectedFactors
        {
            get => selectedFactors;
            set
            {
                if (Equals(selectedFactors, value))
                    return;

                selectedFactors = value;
                NotifyOfPropertyChange(nameof(SelectedFactors));
            }
        }

        #region Filters and Customisations
        public bool HideZeroValueSummaryItems
        {
            get => hideZeroValueSummaryItems;
            set
            {
                if (Equals(hideZeroValueSummaryItems, value))
                    return;

                hideZeroValueSummaryItems = value;
                NotifyOfPropertyChange(nameof(HideZeroValueSummaryItems));
            }
        }

        public bool ShowCurrencySummary
        {
            get => showCurrencySummary;
            set
            {
                if (Equals(showCurrencySummary, value))
                    return;

                showCurrencySummary = value;
                NotifyOfPropertyChange(nameof(ShowCurrencySummary));
            }
        }

        /// <summary>
        /// Only replacing the list notifies; adding to or removing from the current list does not,
        /// since List raises no change events of its own. Starts as an empty list.
        /// </summary>
        public List<ProjectAnalysisReportGroupingOptionsModel> Customisations
        {
            get => customisations;
            set
            {
                if (ReferenceEquals(customisations, value))
                    return;

                customisations = value;
                NotifyOfPropertyChange(nameof(Customisations));
            }
        }

        /// <summary>
        /// Unlike Customisations, the backing field starts null, so readers must allow for a
        /// missing list until one is assigned. Notifies only when a different list instance is set.
        /// </summary>
        public List<ProjectSummaryItemCellColoursOptionModel> ItemColours
        {
            get => __itemColours;
            set
            {
                if (ReferenceEquals(__itemColours, value))
                    return;

                __itemColours = value;
                NotifyOfPropertyChange(nameof(ItemColours));
            }
        }
        #endregion

        #region Show Provisional Sum Totals
        /// <summary>
        /// Each of the four detail flags below is stored in a differently named field in the Column
        /// Colours region: this one in showProvisionalSums, then showPostMarginAdjustment,
        /// showRiskOpportunityAdjustment and showPreMarginAdjustment; renaming a property does not
        /// rename its field.
        /// </summary>
        public bool ShowProvisionalSumDetails
        {
            get => showProvisionalSums;
            set
            {
                if (Equals(showProvisionalSums, value))
                    return;

                showProvisionalSums = value;
                NotifyOfPropertyChange(nameof(ShowProvisionalSumDetails));
            }
        }

        public bool ShowPostAdjustmentDetails
        {
            get => showPostMarginAdjustment;
            set
            {
                if (Equals(showPostMarginAdjustment, value))
                    return;

                showPostMarginAdjustment = value;
                NotifyOfPropertyChange(nameof(ShowPostAdjustmentDetails));
            }
        }

        public bool ShowRiskOpportunitiesDetails
        {
            get => showRiskOpportunityAdjustment;
            set
            {
                if (Equals(showRiskOpportunityAdjustment, value))
                    return;

                showRiskOpportunityAdjustment = value;
                NotifyOfPropertyChange(nameof(ShowRiskOpportunitiesDetails));
            }
        }

        public bool ShowPreAdjustmentDetails
        {
            get => showPreMarginAdjustment;
            set
            {
                if (Equals(showPreMarginAdjustment, value))
                    return;

                showPreMarginAdjustment = value;
                NotifyOfPropertyChange(nameof(ShowPreAdjustmentDetails));
            }
        }
        #endregion

        #endregion

        #region Fields

        private bool showSignatures;
        /// <summary>
        /// Empty-array defaults let readers enumerate the selections without a null check, unless a
        /// caller later assigns null.
        /// </summary>
        private string[] selectedUnits = Array.Empty<string>();
        private string[] selectedFactors = Array.Empty<string>();

        private bool hideZeroValueSummaryItems;
        private bool showCurrencySummary;
        private List<ProjectAnalysisReportGroupingOptionsModel> customisations = new List<ProjectAnalysisReportGroupingOptionsModel>();

        #region Column Colours
        private bool showProvisionalSums;
        private bool showPostMarginAdjustment;
        private bool showRiskOpportunityAdjustment;
        private bool showPreMarginAdjustment;

        private List<ProjectSummaryItemCellColoursOptionModel> __itemColours;
        #endregion

        #endregion
    }

    /// <summary>
    /// Plain copy of one grouping customisation with no change notification; editing one of its
    /// properties after it is in the Customisations list does not notify the owning options model.
    /// </summary>
    public sealed class ProjectAnalysisReportGroupingOptionsModel
    {
        #region Construction and Destruction
        /// <summary>
        /// Leaves every member at its default: Id and ParentId 0, the enum members at their zero
        /// value, and all nullable members null.
        /// </summary>
        public ProjectAnalysisReportGroupingOptionsModel()
        {
            
        }

        /// <summary>
        /// Copies each member of the given model one to one, with CustomisedGrouping going into
        /// Customisation; a null model throws NullReferenceException on the first read. All targets
        /// are value types, so later changes to the source model are not seen here.
        /// </summary>
        public ProjectAnalysisReportGroupingOptionsModel(GroupingCustomisationModel model)
        {
            this.Id = model.Id;
            this.ParentId = model.ParentId;
            Customisation = model.CustomisedGrouping;
            this.LimitDisplayedCategoryLevelsCount = model.LimitDisplayedCategoryLevelsCount;
            this.LimitDisplayedItemsCount = model.LimitDisplayedItemsCount;
            this.PrimaryColour = model.PrimaryColour;
            this.ScheduleCustomisationType = model.ScheduleCustomisationType;
            this.SecondaryColour = model.SecondaryColour;
            this.UserDefineColumnId = model.UserDefineColumnId;
            this.CodeSetId = model.CodeSetId;
        }
        #endregion

        #region Properties
        public int Id { get; set; }
        public int ParentId { get; set; }
        public Calretec.ExpertEstimation.Enums.CustomisedGroupingEnum Customisation { get; set; }
        public Calretec.ExpertEstimation.Enums.CostScheduleType ScheduleCustomisationType { get; set; }
        public Guid? UserDefineColumnId { get; set; }
        public Guid? CodeSetId { get; set; }
        public int? LimitDisplayedItemsCount { get; set; }
        public int? LimitDisplayedCategoryLevelsCount { get; set; }
        public System.Windows.Media.Color? PrimaryColour { get; set; }
        public System.Windows.Media.Color? SecondaryColour { get; set; }
        #endregion
    }

    /// <summary>
    /// Colour settings for one summary item, keyed by the SummaryItemIdentifier string; each report
    /// column has a primary and a secondary colour, and null means no colour is set.
    /// </summary>
    public class ProjectSummaryItemCellColoursOptionModel
    {
        #region Properties
        public string SummaryItemIdentifier { get; set; }
        public System.Windows.Media.Color? NamePrimaryColour { get; set; }
        public System.Windows.Media.Color? NameSecondaryColour { get; set; }
    
        public System.Windows.Media.Color? LabourPrimaryColour { get; set; }
        public System.Windows.Media.Color? LabourSecondaryColour { get; set; }
    
        public System.Windows.Media.Color? MaterialPrimaryColour { get; set; }
        public System.Windows.Media.Color? MaterialSecondaryColour { get; set; }
    
        public System.Windows.Media.Color? PlantPrimaryColour { get; set; }
        public System.Windows.Media.Color? PlantSecondaryColour { get; set; }
    
        public System.Windows.Media.Color? SubcontractPrimaryColour { get; set; }
        public System.Windows.Media.Color? SubcontractSecondaryColour { get; set; }
    
        public System.Windows.Media.Color? OtherPrimaryColour { get; set; }
        public System.Windows.Media.Color? OtherSecondaryColour { get; set; }

        public System.Windows.Media.Color? TotalPrimaryColour { get; set; }
        public System.Windows.Media.Color? TotalSecondaryColour { get; set; }

        public System.Windows.Media.Color? PercentDirectTotalPrimaryColour { get; set; }
        public System.Windows.Media.Color? PercentDirectTotalSecondaryColour { get; set; }

        public System.Windows.Media.Color? PercentTotalCostPrimaryColour { get; set; }
        public System.Windows.Media.Color? PercentTotalCostSecondaryColour { get; set; }
    
        public System.Windows.Media.Color? PercentContractValuePrimaryColour { get; set; }
        public System.Windows.Media.Color? PercentContractValueSecondaryColour { get; set; }

        public System.Windows.Media.Color? PercentParentValuePrimaryColour { get; set; }
        public System.Windows.Media.Color? PercentParentValueSecondaryColour { get; set; }
        #endregion
    }
}
