/*
 * A command that asks the server to sync the selected spreadsheet-linked elements with their
 * spreadsheet values. The view sets the selection through SetSelectedItems, which raises
 * CanExecuteChanged so bound buttons re-evaluate. CheckCanExecute decides which edit privileges
 * are needed from the element view-model types present in the selection. It also requires at least
 * one element marked RequiresSync. Execute builds one request grouping the elements by kind, sends
 * it, and reports success or the joined errors and warnings. The completion callback runs in a
 * finally block once the call has been attempted.
 */
using Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.SpreadsheetsPropertiesPaneItemViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security.GlobalDefines;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.ManagedDefines;
using Calretec.ExpertEstimation.Security.Resources.ResourceExplorer;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreadsheets.Commands
{
    public class SyncElementLinkedToSpreadsheetDefineCommand : SpreadsheetsPropertiesCommandBase, ICommand
    {
        private readonly IProductEditionProvider _productEditionProvider;
        private readonly ISecurityProvider _securityProvider;
        private readonly ISpreadsheetLinksCommandService _spreadsheetLinksCommandService;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        /// <summary>
        /// Called from the finally in Execute, so it runs after success, after a warning, and after
        /// an exception. It is not called when the guard fails or when building the request throws.
        /// </summary>
        private readonly Action _onComplete;

        private readonly object _lock = new object();
        /// <summary>
        /// Replaced as a whole by SetSelectedItems under _lock. Execute and CheckCanExecute each
        /// copy it to an array before using it.
        /// </summary>
        private readonly List<SpreadsheetPropertiesItemBaseViewModel> _selectedItems = new List<SpreadsheetPropertiesItemBaseViewModel>();



        public SyncElementLinkedToSpreadsheetDefineCommand(
            IProductEditionProvider productEditionProvider,
            ISecurityProvider securityProvider,
            ISpreadsheetLinksCommandService spreadsheetLinksCommandService,
            ICurrentProjectInformationProvider currentProjectInformationProvider,
            Action onComplete
            )
        {
            _productEditionProvider = productEditionProvider;
            _securityProvider = securityProvider;
            _spreadsheetLinksCommandService = spreadsheetLinksCommandService;
            _currentProjectInformationProvider = currentProjectInformationProvider;
            _onComplete = onComplete;
        }

        /// <summary>
        /// Clears first, so only the newly given items remain, including any duplicates passed in.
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
        /// The parameter is ignored, and the check runs without alerts, so UI re-queries never pop
        /// up warnings.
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

            // Built before the try. An exception here leaves Execute without the log entry or the
            // _onComplete call.
            var request = CreateRequest(items);

            try
            {
                SyncElementsLinkedToSpreadsheetsResponse response = _spreadsheetLinksCommandService.SyncElementsLinkedToSpreadsheets(request);


                if (response.Success)
                {
                    // The count fills the first placeholder and a plural suffix fills the second.
                    // One item gives "1" and an empty suffix; three items give "3" and "s". The
                    // count covers all selected items, not only those that required sync.
                    Alert.OfSuccess(
                        Properties.Resources.SyncItems,
                        Properties.Resources.SyncSpreadsheetLinksSuccessMessage.FormatWith(items.Length.ToString(), items.Length > 1 ? "s" : string.Empty));
                }
                else
                {
                    // The errors are joined one per line. The warnings follow after a line break
                    // only when HasWarnings is set, and everything is shown in a single warning
                    // alert.
                    string allMessages = ConstructNotificationString(response.Errors);
                    if (response.HasWarnings)
                    {
                        allMessages = allMessages + "\r\n" + ConstructNotificationString(response.Warnings);
                    }

                    Alert.OfWarning(Properties.Resources.SyncItems, allMessages);
                }
            }
            catch (Exception e)
            {
                // A failure is only logged here; no alert is shown to the user for an exception.
                Log.Error(e, "Error occurred while syncing elements to Spreadsheet values.");
            }
            finally
            {
                _onComplete?.Invoke();
            }
        }



        /// <summary>
        /// Uses the same per-kind element lists as the substitution request but carries no target
        /// spreadsheet, since each element syncs with its own link.
        /// </summary>
        private SyncElementsLinkedToSpreadsheetsRequest CreateRequest(SpreadsheetPropertiesItemBaseViewModel[] items)
        {
            return new SyncElementsLinkedToSpreadsheetsRequest
            {
                GlobalDefineElements = GetGlobalDefineElements(items),
                BaseResourceBaseRateElements = GetBaseResourceBaseRateElements(items),
                BaseResourceSellRateElements = GetBaseResourceSellRateElements(items),
                GroupResourceElements = GetGroupResourceElements(items),
                DirectCostItemElements = GetDirectElements(items),
                OverheadCostItemElements = GetOverheadElements(items),
                MatrixItemTemplateElements = GetMatrixItems(items),
                QuotationComparisonCostEstimateElements = GetQuotationComparisonCostEstimateElements(items),
                SubcontractorIndependentCostEstimateElements = GetSubcontractorIndependentCostEstimateElements(items),
                SubcontractorItemCostEstimateElements = GetSubcontractorItemCostEstimateElement(items),
                ResourceCalculationSheetElements = GetCalculationSheetItems(items),
            };
        }

        /// <summary>
        /// Works on an array copy of the selection so that every check below sees the same items.
        /// </summary>
        private bool CheckCanExecute(bool showAlerts = false)
        {
            SpreadsheetPropertiesItemBaseViewModel[] selectedItems = _selectedItems.ToArray();
            bool hasValidSelection = selectedItems.Any();
            // Selected items that do not require sync are still sent. The check only needs one
            // that does.
            bool hasSyncableItem = selectedItems.Any(i => i.RequiresSync);


            //Determine if all of the selected element types need specific managed defines privileges present
            List<GlobalDefineItemViewModel> globalDefineElements = GetElementsByType<GlobalDefineItemViewModel>(selectedItems);
            // Each privilege below is required only when its element kind is present. For example,
            // a selection holding only global-define items needs just EditGlobalDefinesPrivilege.
            // The other two checks short-circuit to true without calling the security provider.
            bool isGlobalDefinePresentInSelection = globalDefineElements.Any();

            List<BaseResourceBaseRateItemViewModel> baseResourceBaseRateElements = GetElementsByType<BaseResourceBaseRateItemViewModel>(selectedItems);
            List<BaseResourceSellRateItemViewModel> baseResourceSellRateElements = GetElementsByType<BaseResourceSellRateItemViewModel>(selectedItems);
            // The base-rate and sell-rate resource elements both fall under the resource-explorer
            // privilege.
            bool isResourceExplorerUsed =
                baseResourceBaseRateElements.Any() ||
                baseResourceSellRateElements.Any();

            List<DirectCostManagedDefineItemViewModel> directCostElements = GetElementsByType<DirectCostManagedDefineItemViewModel>(selectedItems);
            List<OverheadCostManagedDefineItemViewModel> overheadCostElements = GetElementsByType<OverheadCostManagedDefineItemViewModel>(selectedItems);
            List<GroupResourceManagedDefineItemViewModel> groupResourceElements = GetElementsByType<GroupResourceManagedDefineItemViewModel>(selectedItems);
            List<ResourceCalculationSheetManagedDefineItemViewModel> resourceCalculationSheetElements = GetElementsByType<ResourceCalculationSheetManagedDefineItemViewModel>(selectedItems);


            List<MatrixCostEstimateTemplateManagedDefineItemViewModel> matrixItemTemplateElements = GetElementsByType<MatrixCostEstimateTemplateManagedDefineItemViewModel>(selectedItems);
            List<QuotationComparisonManagedDefineItemViewModel> quotationComparisonElements = GetElementsByType<QuotationComparisonManagedDefineItemViewModel>(selectedItems);
            List<SubcontractorIndependentCostEstimateManagedDefineItemViewModel> subcontractorIndependentCostEstimateElements = GetElementsByType<SubcontractorIndependentCostEstimateManagedDefineItemViewModel>(selectedItems);
            List<SubcontractorItemCostEstimateManagedDefineItemViewModel> subcontractorItemCostEstimateElements = GetElementsByType<SubcontractorItemCostEstimateManagedDefineItemViewModel>(selectedItems);
            // Any one of these eight managed-define kinds in the selection makes the
            // edit-managed-defines privilege required.
            bool isManagedDefinesPresentInSelection =
                directCostElements.Any() ||
                overheadCostElements.Any() ||
                groupResourceElements.Any() ||
                resourceCalculationSheetElements.Any() ||
                matrixItemTemplateElements.Any() ||
                quotationComparisonElements.Any() ||
                subcontractorIndependentCostEstimateElements.Any() ||
                subcontractorItemCostEstimateElements.Any();


            bool hasGlobalDefinesPrivileges = !isGlobalDefinePresentInSelection || _securityProvider.HasAccessForCurrentProject<EditGlobalDefinesPrivilege>();
            bool hasResourceExplorerPrivileges = !isResourceExplorerUsed || _securityProvider.HasAccessForCurrentProject<EditResourceExplorerPrivilege>();
            bool hasEditManagedDefinesPrivileges = !isManagedDefinesPresentInSelection || _securityProvider.HasAccessForCurrentProject<EditManagedDefinesPrivilege>();
            // Access fails if any single required privilege is missing. A mixed selection
            // therefore needs every privilege its kinds call for.
            bool hasAccess = hasGlobalDefinesPrivileges && hasResourceExplorerPrivileges && hasEditManagedDefinesPrivileges;

            bool isEditionSupported = _productEditionProvider.GetEdition().IsAtLeast(Editions.Complete);
            bool isProjectLocked = _currentProjectInformationProvider.IsProjectLocked;


            // Unlike substitution, there is no check on how many spreadsheets exist, because each
            // element syncs with the spreadsheet it already links to.
            bool canExecute =
                hasValidSelection &&
                hasAccess &&
                isEditionSupported &&
                !isProjectLocked &&
                hasSyncableItem;



            if (!showAlerts)
            {
                return canExecute;
            }

            //Show alert if the command is invoked via button
            if (!hasValidSelection)
            {
                // The warnings form an else-if chain, so only the first failing reason is shown.
                // The order is selection, sync need, access, edition, then lock. For example, an
                // empty selection in a locked project shows only the no-selection warning.
                Alert.OfWarning(Properties.Resources.SyncItems, Properties.Resources.NoItemSelectedErrorMessage);
            }
            else if (!hasSyncableItem)
            {
                Alert.OfWarning(Properties.Resources.SyncItems, Properties.Resources.NoSelectedItemRequiresSyncErrorMessage);
            }
            else if (!hasAccess)
            {
                Alert.OfWarning(Properties.Resources.SyncItems, Properties.Resources.PrivilegeDisallowedError);
            }
            else if (!isEditionSupported)
            {
                Alert.OfWarning(Properties.Resources.SyncItems, Properties.Resources.EditingNotSupportByEditionError);
            }
            else if (isProjectLocked)
            {
                Alert.OfWarning(Properties.Resources.SyncItems, Properties.Resources.ProjectLocked);
            }

            return canExecute;
        }

        /// <summary>
        /// Joins with CRLF. An empty sequence gives an empty string.
        /// </summary>
        private string ConstructNotificationString(IEnumerable<string> messages)
        {
            return string.Join("\r\n", messages);
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Lets a caller create the command by supplying only the completion callback. The
        /// remaining constructor arguments come from whatever resolves this delegate.
        /// </summary>
        public delegate SyncElementLinkedToSpreadsheetDefineCommand Factory(Action onComplete);
    }
}
