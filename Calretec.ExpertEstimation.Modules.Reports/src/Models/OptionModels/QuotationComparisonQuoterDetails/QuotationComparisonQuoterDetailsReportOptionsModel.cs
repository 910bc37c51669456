/*
 * Options for the quotation comparison quoter details report: result sort order, chosen quoters
 * and the comparison. Each setter stores the value and raises the inherited change notification
 * only when it differs.
 */
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonQuoterDetails;
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.QuotationComparisonQuoterDetails
{
    /// <summary>
    /// Report options view model
    /// </summary>
    public class QuotationComparisonQuoterDetailsReportOptionsModel : ReportDisplayOptionsModel
    {
        #region Fields
        /// <summary>
        /// Sort enum comes from the view models namespace and starts at its zero value.
        /// </summary>
        private QuotationComparisonQuoteDetailsSortBy sortResultsBy;

        private Guid[] _selectedQuoterIds;
        private Guid _selectedQuotationComparisonId;
        #endregion

        #region Properties
        public QuotationComparisonQuoteDetailsSortBy SortResultsBy
        {
            get
            {
                return this.sortResultsBy;
            }
            set
            {
                if (object.Equals(this.sortResultsBy, value))
                    return;

                this.sortResultsBy = value;
                base.NotifyOfPropertyChange(nameof(this.SortResultsBy));
            }
        }

        public Guid[] SelectedQuoterIds
        {
            get
            {
                return _selectedQuoterIds;
            }
            set
            {
                // Compares array references, so a new array with the same ids notifies and
                // in-place edits do not; the field starts null.
                if (object.Equals(_selectedQuoterIds, value))
                    return;

                _selectedQuoterIds = value;
                base.NotifyOfPropertyChange(nameof(SelectedQuoterIds));
            }
        }

        public Guid SelectedQuotationComparisonId
        {
            get { return this._selectedQuotationComparisonId; }
            set
            {
                // Guid is compared by value after boxing; the field starts as Guid.Empty.
                if (object.Equals(_selectedQuotationComparisonId, value))
                    return;

                _selectedQuotationComparisonId = value;
                base.NotifyOfPropertyChange(nameof(SelectedQuotationComparisonId));
            }
        }
        #endregion
    }
}
