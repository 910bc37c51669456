/*
 * Extends the report display options with a chosen column id and a set of chosen units. Each value
 * raises a change notification only when the new value differs from the stored one.
 */
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.UserColumns
{
    public class UserDefinedColumnsReportDisplayOptionsModel : ReportDisplayOptionsModel
    {
        private Guid? _selectedColumnId;
        private string[] _selectedUnits;

        public Guid? SelectedColumnId
        {
            get { return _selectedColumnId; }
            set
            {
                // Nullable.Equals treats two nulls as equal, so clearing an already empty id
                // raises no notification.
                if (Nullable.Equals(_selectedColumnId, value)) return;
                _selectedColumnId = value;
                NotifyOfPropertyChange(() => SelectedColumnId);
            }
        }

        public string[] SelectedUnits
        {
            get { return _selectedUnits; }
            set
            {
                // For arrays, Equals compares references. A new array with identical contents
                // still notifies, while editing the current array in place raises nothing.
                if (Equals(_selectedUnits, value)) return;
                _selectedUnits = value;
                NotifyOfPropertyChange(() => SelectedUnits);
            }
        }
    }
}
