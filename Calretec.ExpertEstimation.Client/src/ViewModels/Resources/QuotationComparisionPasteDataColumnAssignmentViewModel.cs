/*
 * The quotation comparison version of the paste column-assignment dialog, reusing
 * PasteDataColumnAssignmentView. The constructor sets the quotation comparison RfQ paste display
 * name, function name and header text. The class also overrides the explanation text and adds a
 * ValidationRows array of import validation nodes that raises a change notification whenever it is
 * replaced.
 */
using Calretec.ExpertEstimation.Client.Views.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ImportExport;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Client.ViewModels.CopyPaste;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources
{
    [UseView(typeof(PasteDataColumnAssignmentView))]
    public sealed class QuotationComparisionPasteDataColumnAssignmentViewModel : PasteDataColumnAssignmentViewModel
    {
        private ImportValidationResultNode[] _validationRows;
        public ImportValidationResultNode[] ValidationRows
        {
            get => _validationRows;
            set
            {
                // Equals on two arrays compares references. Assigning a different array with the
                // same contents therefore still raises a notification, while assigning the same
                // array again does not.
                if (Equals(_validationRows, value))
                    return;
                _validationRows = value;
                NotifyOfPropertyChange(nameof(ValidationRows));
            }
        }

        public QuotationComparisionPasteDataColumnAssignmentViewModel(IClientEventBroker broker, ISecurityProvider securityProvider) :
            base(broker, securityProvider)
        {
            DisplayName = Properties.Resources.QuotationComparisonQuoterRfQPasteDisplayName;
            FunctionName = Properties.Resources.QuotationComparisonQuoterRfQPasteFunctionName;
            HeaderText = Properties.Resources.QuotationComparisonQuoterRfQPasteHeaderText;
        }

        /// <summary>
        /// Read from resources each time it is accessed, unlike the other three texts, which are
        /// set once in the constructor.
        /// </summary>
        public override string ExplanationText => Properties.Resources.QuotationComparisonRfQPasteExplanationText;
    }
}
