/*
 * Holds the project summary report options: signature display and names, margin, risk and
 * provisional-sum adjustment flags, direct and overhead formula flags, a currency summary flag,
 * and the chosen units and factors. Every property setter returns early on an equal value and
 * otherwise stores it and raises the inherited NotifyOfPropertyChange, so bound option views
 * update once per real change. ProjectSummaryReportSignatureModel, the element type of Signatures,
 * is also used by the project analysis options.
 */
using System;
using System.Collections.ObjectModel;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ProjectSummary
{
    /// <summary>
    /// Report options view model
    /// </summary>
    public class ProjectSummaryReportDisplayOptionsModel : ReportDisplayOptionsModel
    {
        #region Properties

        /// <summary>
        /// Assigning through the property rather than the field raises a Signatures notification
        /// during construction, before any view can be listening, and ensures the collection starts
        /// non-null.
        /// </summary>
        public ProjectSummaryReportDisplayOptionsModel()
        {
            this.Signatures = new ObservableCollection<ProjectSummaryReportSignatureModel>();
        }

        public bool ShowSignatures
        {
            get
            {
                return this.showSignatures;
            }
            set
            {
                if (object.Equals(this.showSignatures, value))
                    return;

                this.showSignatures = value;
                base.NotifyOfPropertyChange(nameof(this.ShowSignatures));
            }
        }

        public bool ShowPostMarginAdjustments
        {
            get
            {
                return this.showPostMarginAdjustments;
            }
            set
            {
                if (object.Equals(this.showPostMarginAdjustments, value))
                    return;

                this.showPostMarginAdjustments = value;
                base.NotifyOfPropertyChange(nameof(this.ShowPostMarginAdjustments));
            }
        }

        public bool ShowPreMarginAdjustments
        {
            get
            {
                return this.showPreMarginAdjustments;
            }
            set
            {
                if (object.Equals(this.showPreMarginAdjustments, value))
                    return;

                this.showPreMarginAdjustments = value;
                base.NotifyOfPropertyChange(nameof(this.ShowPreMarginAdjustments));
            }
        }

        public bool ShowRiskAndOpportunities
        {
            get
            {
                return this.showRiskAndOpportunities;
            }
            set
            {
                if (object.Equals(this.showRiskAndOpportunities, value))
                    return;

                this.showRiskAndOpportunities = value;
                base.NotifyOfPropertyChange(nameof(this.ShowRiskAndOpportunities));
            }
        }

        public bool ShowProvisionalSums
        {
            get
            {
                return this.showProvisionalSums;
            }
            set
            {
                if (object.Equals(this.showProvisionalSums, value))
                    return;

                this.showProvisionalSums = value;
                base.NotifyOfPropertyChange(nameof(this.ShowProvisionalSums));
            }
        }

        public bool ShowDirectCostsFormulas
        {
            get
            {
                return this.showDirectCostsFormulas;
            }
            set
            {
                if (object.Equals(showDirectCostsFormulas, value))
                    return;

                showDirectCostsFormulas = value;
                base.NotifyOfPropertyChange(nameof(this.ShowDirectCostsFormulas));
            }
        }

        public bool ShowOverheadCostsFormulas
        {
            get
            {
                return this.showOverheadCostsFormulas;
            }
            set
            {
                if (object.Equals(showOverheadCostsFormulas, value))
                    return;

                showOverheadCostsFormulas = value;
                base.NotifyOfPropertyChange(nameof(this.ShowOverheadCostsFormulas));
            }
        }

        public bool ShowCurrencySummary
        {
            get => this.showCurrencySummary;
            set
            {
                if (object.Equals(this.showCurrencySummary, value))
                    return;

                this.showCurrencySummary = value;
                base.NotifyOfPropertyChange(nameof(this.ShowCurrencySummary));
            }
        }

        /// <summary>
        /// Settable, unlike the project analysis version: replacing the collection notifies, while
        /// added or removed names are reported only by the collection's own events. Compared by
        /// reference, so assigning the same instance again does nothing.
        /// </summary>
        public ObservableCollection<ProjectSummaryReportSignatureModel> Signatures
        {
            get => this.signatures;
            set
            {
                if (ReferenceEquals(this.signatures, value))
                    return;

                this.signatures = value;
                NotifyOfPropertyChange(nameof(this.Signatures));
            }
        }

        /// <summary>
        /// Arrays compare by reference here, so a new array with equal contents still notifies and
        /// in-place edits do not. The backing field starts null, unlike the empty-array default in
        /// the project analysis options, so readers need a null check.
        /// </summary>
        public string[] SelectedUnits
        {
            get => this._selectedUnits;
            set
            {
                if (object.Equals(this._selectedUnits, value))
                    return;

                this._selectedUnits = value;
                NotifyOfPropertyChange(nameof(SelectedUnits));
            }
        }

        /// <summary>
        /// Same reference comparison and null start as SelectedUnits.
        /// </summary>
        public string[] SelectedFactors
        {
            get => this._selectedFactors;
            set
            {
                if (object.Equals(this._selectedFactors, value))
                    return;

                this._selectedFactors = value;
                NotifyOfPropertyChange(nameof(SelectedFactors));
            }
        }

        #endregion

        #region Private Backing Fields

        private bool showSignatures;

        /// <summary>
        /// These adjustment and formula flags all start false, so a fresh model shows none of these
        /// sections until they are set.
        /// </summary>
        private bool showPostMarginAdjustments;
        private bool showPreMarginAdjustments;
        private bool showRiskAndOpportunities;
        private bool showProvisionalSums;
        private bool showDirectCostsFormulas;
        private bool showOverheadCostsFormulas;

        private bool showCurrencySummary;
        private ObservableCollection<ProjectSummaryReportSignatureModel> signatures;

        private string[] _selectedUnits;
        private string[] _selectedFactors;
        #endregion
    }

    /// <summary>
    /// Holds one signature entry with only a name and no change notification, so editing Name on an
    /// item already in Signatures does not notify.
    /// </summary>
    public class ProjectSummaryReportSignatureModel
    {
        #region Properties
        public string Name { get; set; }
        #endregion
    }
}
