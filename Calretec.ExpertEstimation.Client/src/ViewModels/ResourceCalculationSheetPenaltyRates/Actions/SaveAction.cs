/*
 * The background save for the penalty rate classifications sheet. DoSave publishes client requests
 * on the event broker in a fixed order, all under LockScope: first it commits the pending grid
 * edit, then it asks whether the data can be saved, then it collects the data to save as a
 * PenaltyRateClassificationMetadataListDto. It sends that list to the resource calculation
 * template command service. It returns true only when the response has no rejection reasons.
 * Invalid data, rejection reasons and a caught ExpertEstimationException each show an alert and
 * return false.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;
using System.Linq;
using System.Windows.Input;
using Calretec.ExpertEstimation.Security.Resources.ResourceCalculationTemplates.PenaltyClassifications;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheetPenaltyRates.Actions
{
    [RibbonToolTip("Save changes.")]
    [RibbonCaption("Save")]
    [Privilege(typeof(EditResourceCalculationSheetPenaltyRatesPrivilege))]
    [RibbonGroup(RibbonGroup.EditActions, 2)]
    [RibbonOwnerViewId("71C406B3-21BA-4FC0-A685-D8E47F1C2777")]
    [RibbonGlyph("Save", IconSize.Size14x14)]
    [RibbonKeyTip("S")]
    [Shortcut(ModifierKeys.Control, Key.S)]
    [ExecutesInBackground("Saving Penalty Rate Classifications...")]
    public class SaveAction : SaveEditActionBase, IButtonAction
    {
        /// <summary>
        /// The command service that receives the save request.
        /// </summary>
        private readonly IResourceCalculationTemplateCommandService _commandService;

        public SaveAction(IClientEventBroker clientEventBroker, IResourceCalculationTemplateCommandService commandService, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) :
            base(clientEventBroker, securityProvider, productEditionProvider)
        {
            _commandService = commandService;
        }

        public override bool DoSave()
        {
            // Make Sure Client Changes Are Saved.
            ClientEventBroker.PublishClientRequest(new CommitGridEditClientRequest(LockScope));

            // The validity check comes after the commit, so the check covers values that were
            // still being edited in a cell.
            var dataToBeSavedRequest = new CanSaveClientRequest(LockScope);

            ClientEventBroker.PublishClientRequest(dataToBeSavedRequest);

            if (!dataToBeSavedRequest.CanSave)
            {
                Alert.OfError(Properties.Resources.Save, Properties.Resources.UnableSaveInvalidDataAlert);
                // Returning at this point means nothing is collected or sent when the data is
                // invalid.
                return false;
            }

            // The data is collected only after validation passes. saveRequest.Data holds whatever
            // the answering handler set during the publish.
            var saveRequest = new DataToSaveClientRequest<PenaltyRateClassificationMetadataListDto>(LockScope);
            ClientEventBroker.PublishClientRequest(saveRequest);
            try
            {

                var response = _commandService.SavePenaltyRateClassifications(new SavePenaltyRateClassificationsRequest
                {
                    UpdatedClassificationList = saveRequest.Data
                });

                if (response.ReasonsWhySaveWasRejected.Any())
                {
                    // Example: with 12 rejection reasons, the first 10 are shown one per line,
                    // followed by a line of "..." for the rest. With 10 or fewer reasons, no "..."
                    // is added.
                    Alert.OfWarning("Save", $"Some of the selected Penalty Rate Classifications were not deleted because they were being referenced by the following:" +
                        $"\n{string.Join("\n", response.ReasonsWhySaveWasRejected.Take(10))}{(response.ReasonsWhySaveWasRejected.Count() > 10 ? "\n..." : string.Empty)}");
                    return false;
                }

                // Reached only when the service returned no rejection reasons.
                return true;
            }
            catch (ExpertEstimationException e)
            {
                // This shows the inner exception's message, not the outer one's. Exceptions of
                // other types are not caught here.
                Alert.OfError("Error", e.InnerException.Message);
                return false;
            }
        }
    }
}
