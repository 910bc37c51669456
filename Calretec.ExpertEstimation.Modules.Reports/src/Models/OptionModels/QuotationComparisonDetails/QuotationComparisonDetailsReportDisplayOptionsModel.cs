/*
 * Options for the quotation comparison details report: which quoter is shown and which comparison
 * is used, by name; each setter notifies only when the value actually changes.
 */
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.QuotationComparisonDetails
{
    /// <summary>
    /// The display options for the Quotation Comparison Details Report.
    /// </summary>
    public class QuotationComparisonDetailsReportDisplayOptionsModel : ReportDisplayOptionsModel
    {
        #region Properties
        /// <summary>
        /// The quoter that will we displayed in the report.
        /// </summary>
        public Guid SelectedQuoterId
        {
            get => this.selectedQuoterId;
            set
            {
                // Guid is a value type, so object.Equals boxes both values and compares their
                // contents; the field starts as Guid.Empty.
                if (object.Equals(this.selectedQuoterId, value))
                    return;

                this.selectedQuoterId = value;
                base.NotifyOfPropertyChange(nameof(this.SelectedQuoterId));
            }
        }

        public string SelectedQuotationComparisonName
        {
            get => this._selectedQuotationComparisonName;
            set
            {
                // Ordinal comparison is case-sensitive, so a change in letter case alone still
                // notifies; two nulls count as equal.
                if (string.Equals(this._selectedQuotationComparisonName, value, StringComparison.Ordinal))
                    return;

                this._selectedQuotationComparisonName = value;
                base.NotifyOfPropertyChange(nameof(this.SelectedQuotationComparisonName));
            }
        }
        #endregion

        #region Individual Properties
        
        private Guid selectedQuoterId;
        private string _selectedQuotationComparisonName;
        #endregion
    }
}
