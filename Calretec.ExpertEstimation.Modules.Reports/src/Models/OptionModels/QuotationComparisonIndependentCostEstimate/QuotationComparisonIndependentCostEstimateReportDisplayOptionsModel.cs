/*
 * Options for the quotation comparison independent cost estimate report: chosen quoters, the
 * comparison, resource list and define-value flags, units, line visibility, resource grouping
 * depth and description substitution. Each setter returns early on an equal value and otherwise
 * stores it and raises the inherited change notification.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Modules.Reports.Enums;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.QuotationComparisonIndependentCostEstimate
{
    /// <summary>
    /// Report options view model
    /// </summary>
    public class QuotationComparisonIndependentCostEstimateReportDisplayOptionsModel : ReportDisplayOptionsModel
    {
        #region Properties
        public Guid[] SelectedQuoterIds
        {
            get => selectedQuoterIds;
            set
            {
                // Reference comparison on arrays: a new array with the same ids notifies, in-place
                // edits do not; the field starts null.
                if (Equals(selectedQuoterIds, value))
                    return;

                selectedQuoterIds = value;
                NotifyOfPropertyChange(nameof(SelectedQuoterIds));
            }
        }

        public Guid SelectedComparisonId
        {
            get => selectedComparisonId;
            set
            {
                // Guid is compared by value after boxing; the comparison id starts as Guid.Empty.
                if (Equals(selectedComparisonId, value))
                    return;

                selectedComparisonId = value;
                NotifyOfPropertyChange(nameof(SelectedComparisonId));
            }
        }

        public bool ShowResourceList
        {
            get => showResourceList;
            set
            {
                if (Equals(showResourceList, value))
                    return;

                showResourceList = value;
                NotifyOfPropertyChange(nameof(ShowResourceList));
            }
        }

        public bool ShowDefineValue
        {
            get => showDefineValue;
            set
            {
                if (Equals(showDefineValue, value))
                    return;

                showDefineValue = value;
                NotifyOfPropertyChange(nameof(ShowDefineValue));
            }
        }

        /// <summary>
        /// A List rather than an array, compared by reference; it starts empty, and adding or
        /// removing units on the current list raises no notification.
        /// </summary>
        public List<string> SelectedUnits
        {
            get => selectedUnits;
            set
            {
                if (ReferenceEquals(selectedUnits, value))
                    return;

                selectedUnits = value;
                NotifyOfPropertyChange(nameof(SelectedUnits));
            }
        }

        /// <summary>
        /// Starts at the enum's zero value, since the field has no initialiser.
        /// </summary>
        public CostEstimateLineVisibility CostEstimateLineVisibility
        {
            get => costEstimateLineVisibility;
            set
            {
                if (Equals(costEstimateLineVisibility, value))
                    return;

                costEstimateLineVisibility = value;
                NotifyOfPropertyChange(nameof(CostEstimateLineVisibility));
            }
        }

        /// <summary>
        /// Defaults to 1 from the field initialiser, so setting 1 on a fresh model raises nothing.
        /// No range check is made; zero or negative depths are stored as given.
        /// </summary>
        public int GroupResourceDepth
        {
            get => groupResourceDepth;
            set
            {
                if (Equals(groupResourceDepth, value))
                    return;

                groupResourceDepth = value;
                NotifyOfPropertyChange(nameof(GroupResourceDepth));
            }
        }

        public bool SubstituteLineResourceDescription
        {
            get => substituteLineResourceDescription;
            set
            {
                if (Equals(substituteLineResourceDescription, value)) 
                    return;
                
                substituteLineResourceDescription = value;
                NotifyOfPropertyChange(nameof(SubstituteLineResourceDescription));
            }
        }

        #endregion

        #region Fields

        private Guid[] selectedQuoterIds;
        private Guid selectedComparisonId;
        private bool showResourceList;
        private bool showDefineValue;
        private CostEstimateLineVisibility costEstimateLineVisibility;
        private bool substituteLineResourceDescription;

        /// <summary>
        /// Initialised so SelectedUnits is non-null until a caller assigns null.
        /// </summary>
        private List<string> selectedUnits = new List<string>();

        private int groupResourceDepth = 1;
        #endregion
    }
}
