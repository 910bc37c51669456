/*
 * Edits the cost estimate settings of the options dialog through six properties that mirror
 * CostEstimateOptionsModel. LoadOptions copies the model's values into them through their setters,
 * so bound controls refresh. SaveOptions replaces the options' section with a new model built from
 * them. ResetOptions loads from a new OptionsModel. CanEditEstimateModes lets the view lock the
 * three mode pickers according to the product edition. Validation requires at least one autosave
 * kept, both by count and by age.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Options
{
    /// <summary>
    /// The Cost Estimate page of the options: the mode new estimates of schedule items, group
    /// resources and matrix items start in, closing the estimate when its parent is finished or
    /// checked, and how many autosaves are kept and for how long. Below the Professional edition
    /// estimates always start in Quantity mode (IUserSettingsProvider.GetPermittedCostEstimateMode),
    /// so the modes can't be edited there.
    /// </summary>
    public class CostEstimateOptionsViewModel : ViewModel, IAmAUserOptionsViewModel
    {
        /// <summary>
        /// Read each time CanEditEstimateModes is evaluated; the edition is not cached on this
        /// page.
        /// </summary>
        private readonly IProductEditionProvider _productEditionProvider;
        private CostEstimateCalculationMode _costScheduleEstimateMode;
        private CostEstimateCalculationMode _groupResourceEstimateMode;
        private CostEstimateCalculationMode _matrixItemEstimateMode;
        private bool _closeWindowWhenParentIsFinishedOrChecked;
        private int _autosaveRetentionCount;
        private int _autosaveRetentionDays;

        public CostEstimateOptionsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider)
        {
            _productEditionProvider = productEditionProvider;
            IsReady = true;
        }

        public string HeaderText => "Cost Estimate";

        public string Description => null;

        /// <summary>
        /// The modes a line can be in (Mixed only describes a set of lines).
        /// </summary>
        public IEnumerable<CostEstimateCalculationMode> EstimateModes =>
            Enum.GetValues(typeof(CostEstimateCalculationMode)).Cast<CostEstimateCalculationMode>().Where(m => m != CostEstimateCalculationMode.Mixed);

        /// <summary>
        /// Evaluated on every read. There is no change notification for it, so the view sees the
        /// edition as it was when it bound.
        /// </summary>
        public bool CanEditEstimateModes => _productEditionProvider.GetEdition().IsAtLeast(Editions.Professional);

        /// <summary>
        /// Each setter below returns early on an unchanged value, so reloading identical options
        /// raises no PropertyChanged events.
        /// </summary>
        public CostEstimateCalculationMode CostScheduleEstimateMode
        {
            get => _costScheduleEstimateMode;
            set { if (_costScheduleEstimateMode == value) return; _costScheduleEstimateMode = value; NotifyOfPropertyChange(); }
        }

        public CostEstimateCalculationMode GroupResourceEstimateMode
        {
            get => _groupResourceEstimateMode;
            set { if (_groupResourceEstimateMode == value) return; _groupResourceEstimateMode = value; NotifyOfPropertyChange(); }
        }

        public CostEstimateCalculationMode MatrixItemEstimateMode
        {
            get => _matrixItemEstimateMode;
            set { if (_matrixItemEstimateMode == value) return; _matrixItemEstimateMode = value; NotifyOfPropertyChange(); }
        }

        public bool CloseWindowWhenParentIsFinishedOrChecked
        {
            get => _closeWindowWhenParentIsFinishedOrChecked;
            set { if (_closeWindowWhenParentIsFinishedOrChecked == value) return; _closeWindowWhenParentIsFinishedOrChecked = value; NotifyOfPropertyChange(); }
        }

        public int AutosaveRetentionCount
        {
            get => _autosaveRetentionCount;
            set { if (_autosaveRetentionCount == value) return; _autosaveRetentionCount = value; NotifyOfPropertyChange(); }
        }

        public int AutosaveRetentionDays
        {
            get => _autosaveRetentionDays;
            set { if (_autosaveRetentionDays == value) return; _autosaveRetentionDays = value; NotifyOfPropertyChange(); }
        }

        public void LoadOptions(OptionsModel options)
        {
            // A missing section falls back to a new model's defaults, so every field always gets a
            // value.
            var costEstimate = options.CostEstimateOptions ?? new CostEstimateOptionsModel();
            CostScheduleEstimateMode = costEstimate.CostScheduleEstimateMode;
            GroupResourceEstimateMode = costEstimate.GroupResourceEstimateMode;
            MatrixItemEstimateMode = costEstimate.MatrixItemEstimateMode;
            CloseWindowWhenParentIsFinishedOrChecked = costEstimate.CloseWindowWhenParentIsFinishedOrChecked;
            AutosaveRetentionCount = costEstimate.AutosaveRetentionCount;
            AutosaveRetentionDays = costEstimate.AutosaveRetentionDays;
        }

        /// <summary>
        /// Builds a fresh model instead of changing the existing one; any other member of
        /// CostEstimateOptionsModel that is not set here keeps the new object's default.
        /// </summary>
        public void SaveOptions(OptionsModel options)
        {
            options.CostEstimateOptions = new CostEstimateOptionsModel
            {
                CostScheduleEstimateMode = CostScheduleEstimateMode,
                GroupResourceEstimateMode = GroupResourceEstimateMode,
                MatrixItemEstimateMode = MatrixItemEstimateMode,
                CloseWindowWhenParentIsFinishedOrChecked = CloseWindowWhenParentIsFinishedOrChecked,
                AutosaveRetentionCount = AutosaveRetentionCount,
                AutosaveRetentionDays = AutosaveRetentionDays
            };
        }

        /// <summary>
        /// Restores the defaults a new OptionsModel carries; when that has no CostEstimateOptions,
        /// LoadOptions uses those of a new CostEstimateOptionsModel.
        /// </summary>
        public void ResetOptions()
        {
            LoadOptions(new OptionsModel());
        }

        /// <summary>
        /// Autosaves are kept by count and by age: neither may be below one.
        /// </summary>
        bool IAmAOptionsViewModel.IsValid()
        {
            // For example, a count of 5 with 30 days passes, while 0 or any negative value for
            // either fails, whatever the other value is.
            return IsValid() && AutosaveRetentionCount > 0 && AutosaveRetentionDays > 0;
        }
    }
}
