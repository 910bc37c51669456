/*
 * A command that replaces the spreadsheet linked to the selected spreadsheet-property elements
 * with another spreadsheet the user picks. The view sets the current selection through
 * SetSelectedItems, which also raises CanExecuteChanged so bound buttons re-query CanExecute.
 * Execute checks the same conditions again, this time with warnings. It then opens a modal built
 * from the distinct spreadsheet ids of the selection and looks up the chosen spreadsheet's name.
 * Next it sends one request that groups the elements by kind through the base class helpers. The
 * result is reported with an alert, and the completion callback runs only when the service call
 * returns.
 */
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsPropertiesPaneItemViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Spreadsheets.Spreadsheets;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.Commands
{
    public class SubstituteSpreadsheetsCommand : SpreadsheetsPropertiesCommandBase, ICommand
    {
        private readonly IProductEditionProvider _productEditionProvider;
        private readonly ISecurityProvider _securityProvider;
        private readonly ISpreadsheetLinksCommandService _spreadsheetLinksCommandService;
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly SubstituteSpreadsheetsViewModel.Factory _substituteSpreadsheetsFactory;
        private readonly IProjectAttachmentsProvider _projectAttachmentsProvider;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        /// <summary>
        /// Runs after the service returns, whether it reports success or not. It does not run when
        /// the guard fails, the dialog is cancelled, the chosen spreadsheet is missing, or the call
        /// throws.
        /// </summary>
        private readonly Action _onComplete;

        /// <summary>
        /// Holds the current selection. SetSelectedItems replaces its contents under _lock, and
        /// Execute copies it to an array before building the request.
        /// </summary>
        private readonly List<SpreadsheetPropertiesItemBaseViewModel> _selectedItems = new List<SpreadsheetPropertiesItemBaseViewModel>();
        private readonly object _lock = new object();



        public SubstituteSpreadsheetsCommand(
            IProductEditionProvider productEditionProvider,
            ISecurityProvider securityProvider,
            ISpreadsheetLinksCommandService spreadsheetLinksCommandService,
            IModalDialogProvider modalDialogProvider,
            SubstituteSpreadsheetsViewModel.Factory substituteSpreadsheetsFactory,
            IProjectAttachmentsProvider projectAttachmentsProvider,
            ICurrentProjectInformationProvider currentProjectInformationProvider,
            Action onComplete
            )
        {
            _productEditionProvider = productEditionProvider;
            _securityProvider = securityProvider;
            _spreadsheetLinksCommandService = spreadsheetLinksCommandService;
            _modalDialogProvider = modalDialogProvider;
            _substituteSpreadsheetsFactory = substituteSpreadsheetsFactory;
            _projectAttachmentsProvider = projectAttachmentsProvider;
            _currentProjectInformationProvider = currentProjectInformationProvider;
            _onComplete = onComplete;
        }

        /// <summary>
        /// Clears first, so the list holds only the new selection, in the order and with the
        /// duplicates given.
        /// </summary>
        public void SetSelectedItems(IEnumerable<SpreadsheetPropertiesItemBaseViewModel> selectedItems)
        {
            lock (_lock)
            {
                _selectedItems.Clear();
                _selectedItems.AddRange(selectedItems);
            }

            // A button bound to the command asks again whether it can run.
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The parameter is ignored, and no alerts are shown, so repeated queries from the UI stay
        /// silent.
        /// </summary>
        public bool CanExecute(object parameter) => CheckCanExecute();

        public void Execute(object parameter)
        {
            //Guard clause
            if (!CheckCanExecute(true))
            {
                return;
            }

            //Get selected items
            SpreadsheetPropertiesItemBaseViewModel[] items = _selectedItems.ToArray();

            // A HashSet collapses elements that share a spreadsheet. For example, three selected
            // elements linked to two spreadsheets give two ids for the dialog.
            HashSet<Guid> spreadsheetIds = items.Select(s => s.SpreadsheetId).ToHashSet();

            //Get spreadsheet to substituted with from the user
            SubstituteSpreadsheetsViewModel substituteModal = _substituteSpreadsheetsFactory(spreadsheetIds.ToArray());

            // A null result (dialog closed without a result) and false are both treated as a
            // cancel. No request is sent and _onComplete is not called.
            bool? dialogResult = _modalDialogProvider.ShowModal(substituteModal);
            if (dialogResult is null or false)
            {
                return;
            }

            //Get the name of the spreadsheet to be substituted with
            var selectedSpreadsheet =
                substituteModal.Spreadsheets.FirstOrDefault(i => i.Id == substituteModal.SelectedSpreadsheetId);

            // The chosen id may match none of the spreadsheets listed in the modal. In that case
            // an error alert is shown and nothing is sent.
            if (selectedSpreadsheet.IsNull())
            {
                Alert.OfError(Properties.Resources.SpreadsheetSubstitution, "Unable to complete the Substitution as the requested Spreadsheet does not exist.");
                return;
            }

            string newSpreadsheetName = selectedSpreadsheet.Name;


            try
            {
                // The request is built inside the try, so an exception thrown while building it
                // gets the same logging and error alert as a failed call.
                SubstituteSpreadsheetsForSpecificElementsRequest request = CreateRequest(items, substituteModal.SelectedSpreadsheetId, newSpreadsheetName);

                // Only the Success flag of the response is read; any other details it carries are
                // not shown.
                bool success = _spreadsheetLinksCommandService
                    .SubstituteSpreadsheetLinksForSpecificElements(request).Success;

                if (success)
                {
                    Alert.OfSuccess(Properties.Resources.SpreadsheetSubstitution, $"Spreadsheets for the selected elements were substituted with {newSpreadsheetName}");
                }
                else
                {
                    Alert.OfWarning(Properties.Resources.SpreadsheetSubstitution, "Unable to complete the substitution.");
                }

                _onComplete?.Invoke();
            }
            catch (Exception e)
            {
                Log.Error(e, Properties.Resources.SpreadsheetSubstitutionServerErrorMessage);
                // The alert puts the innermost exception message on a new line after the resource
                // text, so the user sees the root cause rather than a wrapper message.
                Alert.OfError(
                    Properties.Resources.SpreadsheetSubstitution,
                    Properties.Resources.SpreadsheetSubstitutionServerErrorMessage
                    + "\r\n" +
                    e.InnermostExceptionMessage());
            }
        }

        /// <summary>
        /// Every call re-reads the selection and queries all four providers. With showAlerts set,
        /// each failing condition raises its own warning independently. For example, an empty
        /// selection in a locked project gives two warnings at once.
        /// </summary>
        private bool CheckCanExecute(bool showAlerts = false)
        {
            bool hasValidSelection = _selectedItems.Any();
            // At least two spreadsheets must exist in the project attachments. With exactly one
            // there is nothing to substitute it with, so this is false.
            bool moreThanOneSpreadsheetExistsForSubstitution = _projectAttachmentsProvider.Spreadsheets.Count() > 1;


            bool hasAccess = _securityProvider.HasAccessForCurrentProject<SubstituteSpreadsheetsPrivilege>();

            // The edition must be Complete or higher.
            bool isEditionSupported = _productEditionProvider.GetEdition().IsAtLeast(Editions.Complete);

            bool isProjectLocked = _currentProjectInformationProvider.IsProjectLocked;


            bool canExecute = hasValidSelection &&
                              moreThanOneSpreadsheetExistsForSubstitution &&
                              hasAccess &&
                              isEditionSupported &&
                              !isProjectLocked;


            if (!showAlerts)
            {
                return canExecute;
            }

            //Show alert if the command is invoked via button
            if (!hasValidSelection)
            {
                Alert.OfWarning(Properties.Resources.SubstituteSpreadsheet, Properties.Resources.NoItemSelectedErrorMessage);
            }

            if (!moreThanOneSpreadsheetExistsForSubstitution)
            {
                Alert.OfWarning(Properties.Resources.SubstituteSpreadsheet, Properties.Resources.AtLeastTwoSpreadsheetsMustExistToSubstitute);
            }

            if (!hasAccess)
            {
                Alert.OfWarning(Properties.Resources.SubstituteSpreadsheet, Properties.Resources.PrivilegeDisallowedError);
            }

            if (!isEditionSupported)
            {
                Alert.OfWarning(Properties.Resources.SubstituteSpreadsheet, Properties.Resources.EditingNotSupportByEditionError);
            }
            if (isProjectLocked)
            {
                Alert.OfWarning(Properties.Resources.SubstituteSpreadsheet, Properties.Resources.ProjectLocked);
            }

            return canExecute;
        }

        /// <summary>
        /// Each element list is filled by a base-class helper from the same item array. All lists
        /// go in one request, alongside the chosen spreadsheet's id and name.
        /// </summary>
        private SubstituteSpreadsheetsForSpecificElementsRequest CreateRequest(
            SpreadsheetPropertiesItemBaseViewModel[] items,
            Guid newSpreadsheetId,
            string newSpreadsheetName)
        {
            return new SubstituteSpreadsheetsForSpecificElementsRequest
            {
                NewSpreadsheetId = newSpreadsheetId,
                NewSpreadsheetName = newSpreadsheetName,
                GlobalDefineElements = GetGlobalDefineElements(items),
                BaseResourceBaseRateElements = GetBaseResourceBaseRateElements(items),
                BaseResourceSellRateElements = GetBaseResourceSellRateElements(items),
                GroupResourceElements = GetGroupResourceElements(items),
                DirectCostItemElements = GetDirectElements(items),
                OverheadCostItemElements = GetOverheadElements(items),
                QuotationComparisonCostEstimateElements = GetQuotationComparisonCostEstimateElements(items),
                SubcontractorItemCostEstimateElements = GetSubcontractorItemCostEstimateElement(items),
                SubcontractorIndependentCostEstimateElements = GetSubcontractorIndependentCostEstimateElements(items),
                MatrixItemTemplateElements = GetMatrixItems(items),
                ResourceCalculationSheetElements = GetCalculationSheetItems(items),
            };
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Lets a caller create the command by supplying only the completion callback. The other
        /// constructor arguments come from whatever resolves this delegate.
        /// </summary>
        public delegate SubstituteSpreadsheetsCommand Factory(Action onComplete);
    }
}
