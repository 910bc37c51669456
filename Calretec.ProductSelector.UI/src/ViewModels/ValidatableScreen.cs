/*
 * Adds IDataErrorInfo support to a view model by delegating to validation extension methods: the
 * indexer reports errors for one property, and Error joins every message with newlines.
 */
using System.ComponentModel;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Shell.Contracts.Extensions;

namespace Calretec.ProductSelector.UI.ViewModels
{
    public class ValidatableScreen : ViewModelBase, IDataErrorInfo
    {
        public ValidatableScreen(IEventAggregator eventAggregator) : base(eventAggregator)
        {
        }

        public bool IsValid()
        {
            return this.Validate();
        }

        public string this[string columnName] => this.ValidateProperty(columnName);

        public string Error => string.Join("\n", this.ValidateAndRetrieveResults());
    }
}
