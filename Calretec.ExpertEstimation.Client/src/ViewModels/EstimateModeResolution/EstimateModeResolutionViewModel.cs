using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.EstimateModeResolution
{
    /// <summary>
    /// Asks how pasted cost estimate lines copied in one estimate mode go into an estimate of
    /// another mode: keep their own mode, or change to the estimate's mode (the default). The
    /// answer is Resolution, read when the dialog completed successfully.
    /// </summary>
    public class EstimateModeResolutionViewModel : PopupViewModel
    {
        private bool _keepOwnMode;

        public EstimateModeResolutionViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            CostEstimateCalculationMode fromMode, CostEstimateCalculationMode toMode)
            : base(clientEventBroker, securityProvider)
        {
            FromMode = fromMode;
            ToMode = toMode;
            DisplayName = "Estimate Mode";
        }

        public CostEstimateCalculationMode FromMode { get; }

        public CostEstimateCalculationMode ToMode { get; }

        public string Message => string.Format("The lines were copied in {0} mode; the estimate they go into is in {1} mode.", FromMode, ToMode);

        public bool KeepOwnMode
        {
            get => _keepOwnMode;
            set
            {
                if (_keepOwnMode == value) return;
                _keepOwnMode = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(ChangeToEstimateMode));
            }
        }

        public bool ChangeToEstimateMode
        {
            get => !KeepOwnMode;
            set => KeepOwnMode = !value;
        }

        /// <summary>
        /// Lines keeping their own mode get no target mode.
        /// </summary>
        public CostEstimateModeResolutionModel Resolution =>
            new CostEstimateModeResolutionModel(FromMode, KeepOwnMode ? (CostEstimateCalculationMode?)null : ToMode);

        public override void PopulateData()
        {
            IsReady = true;
        }

        public IResult Accept()
        {
            CompletedSuccessfully = true;
            return Close.Screen(this);
        }

        public void Cancel()
        {
            TryClose(false);
        }
    }
}
