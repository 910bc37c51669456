using System;
using DevExpress.Data.Filtering;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.HelperServices.AddResource
{
    /// <summary>
    /// Asks for a new resource in the Add Resource dialog (its name prefilled), creates it and
    /// hands it to the configured action. Closing the dialog without OK runs the cancel routine
    /// instead.
    /// </summary>
    public class InteractiveAddResourceHelper : IInteractiveAddResourceHelper
    {
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly AddResourceViewModel.Factory _addResourceViewModelFactory;
        private readonly IResourceProvider _resourceProvider;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        private readonly IUserSettingsProvider _userSettingsProvider;

        private Action<ResourceModel> _resourceForItemAction;
        private System.Action _cancelledRoutine;
        private string _resourceName;

        public InteractiveAddResourceHelper(IModalDialogProvider modalDialogProvider,
            AddResourceViewModel.Factory addResourceViewModelFactory,
            IResourceProvider resourceProvider,
            ICurrentProjectInformationProvider currentProjectInformationProvider,
            IUserSettingsProvider userSettingsProvider)
        {
            _modalDialogProvider = modalDialogProvider;
            _addResourceViewModelFactory = addResourceViewModelFactory;
            _resourceProvider = resourceProvider;
            _currentProjectInformationProvider = currentProjectInformationProvider;
            _userSettingsProvider = userSettingsProvider;
        }

        public void SetResourceForItemAction(Action<ResourceModel> action) => _resourceForItemAction = action;

        public void SetCancelledRoutine(System.Action action) => _cancelledRoutine = action;

        public void SetResourceName(string name) => _resourceName = name;

        /// <summary>
        /// No caller sets a filter: the resource made is the one the user asked for.
        /// </summary>
        public void SetFilter(CriteriaOperator filter)
        {
        }

        public void Execute()
        {
            var viewModel = _addResourceViewModelFactory(_resourceName, null, true, null);
            bool? confirmed = false;
            Caliburn.Micro.Execute.OnUIThread(() => confirmed = _modalDialogProvider.ShowModal(viewModel));
            if (!confirmed.GetValueOrDefault())
            {
                _cancelledRoutine?.Invoke();
                return;
            }

            var dto = viewModel.ToDto(_currentProjectInformationProvider.CreateProjectSource());
            // A group resource gets the Cost Estimate option's estimate mode, as the Resource
            // Explorer's AddResourceOperation gives it.
            if (dto.ResourceType == Calretec.ExpertEstimation.Enums.ResourceType.Group)
            {
                dto.GroupResourceCostEstimateMode = _userSettingsProvider.GetPermittedCostEstimateMode(s => s.Options.CostEstimateOptions.GroupResourceEstimateMode);
            }

            var resource = _resourceProvider.AddResourceWithDto(dto);
            if (resource == null)
            {
                _cancelledRoutine?.Invoke();
                return;
            }

            _resourceForItemAction?.Invoke(resource);
        }
    }
}
