using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Interfaces;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.Security;
using Newtonsoft.Json;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Options
{
    /// <summary>
    /// The Options page of the File menu: one page per section (General, Reports, Displayed
    /// Decimals, Cost Estimate, Workflow, Display, User Details, Common Phrases, Conflict
    /// Resolution). The user's options are read from the user settings into the pages; Save
    /// writes every page back when all are valid, stores them and tells the open screens
    /// (OptionsUpdatedClientMessage); the user details go to the server.
    /// </summary>
    [RibbonActivateView(null, "Options", 150, "T", "Change the options of Expert Estimation.",
        RequiresProject = false, Modal = false,
        ShowInMenu = true)]
    public class OptionsViewModel : BackstageMenuViewModel, IHandle<OptionsValidationRequiredClientMessage>
    {
        private readonly IDictionary<OptionsSection, IAmAOptionsViewModel> _pages;
        private OptionsSection _selection;

        public OptionsViewModel(IClientEventBroker clientEventBroker, AlertsViewModel alerts,
            IUserSettingsProvider userSettingsProvider, ISecurityProvider securityProvider,
            GeneralViewModel general, ReportsViewModel reports, DisplayedDecimalsViewModel displayedDecimals,
            CostEstimateOptionsViewModel costEstimateOptions, WorkflowViewModel workflow, DisplayViewModel display,
            UserDetailsViewModel userDetails, CommonPhrasesOptionsViewModel commonPhrasesOptions,
            ConflictResolutionOptionsViewModel conflictResolutionOptions)
            : base(clientEventBroker, alerts, userSettingsProvider, securityProvider)
        {
            _pages = new Dictionary<OptionsSection, IAmAOptionsViewModel>
            {
                [OptionsSection.General] = general,
                [OptionsSection.Reports] = reports,
                [OptionsSection.DisplayedDecimals] = displayedDecimals,
                [OptionsSection.CostEstimateOptions] = costEstimateOptions,
                [OptionsSection.Workflow] = workflow,
                [OptionsSection.Display] = display,
                [OptionsSection.UserDetails] = userDetails,
                [OptionsSection.CommonPhrasesOptions] = commonPhrasesOptions,
                [OptionsSection.ConflictResolutionOptions] = conflictResolutionOptions
            };
            DisplayName = "Options";
        }

        public IEnumerable<OptionsSection> Sections => _pages.Keys;

        public OptionsSection Selection
        {
            get => _selection;
            set
            {
                if (_selection == value) return;
                _selection = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(SelectedViewModel));
                NotifyOfPropertyChange(nameof(HeaderText));
            }
        }

        public IAmAOptionsViewModel SelectedViewModel => _pages[_selection];

        public string HeaderText => SelectedViewModel.HeaderText;

        private IEnumerable<IAmAUserOptionsViewModel> UserOptionsPages => _pages.Values.OfType<IAmAUserOptionsViewModel>();

        /// <summary>
        /// Reads a copy of the stored options (the defaults when none are stored yet) into the
        /// pages, so what they edit applies only on Save, and lets the pages that read the server
        /// (user details) load.
        /// </summary>
        public override void PopulateData()
        {
            var options = Copy(UserSettingsProvider.GetSetting(m => m.Options) ?? new OptionsModel());
            foreach (var page in _pages.Values.OfType<ClientInfrastructure.ViewModels.ViewModel>())
            {
                page.PopulateData();
            }

            foreach (var page in UserOptionsPages)
            {
                page.LoadOptions(options);
            }

            IsReady = true;
            NotifyOfPropertyChange(nameof(CanSave));
        }

        public bool CanSave => IsReady && _pages.Values.All(p => p.IsValid());

        /// <summary>
        /// Stores every page over the stored options and tells the open screens; a page that is
        /// not valid is shown instead.
        /// </summary>
        public void Save()
        {
            var invalid = _pages.FirstOrDefault(p => !p.Value.IsValid());
            if (invalid.Value != null)
            {
                Selection = invalid.Key;
                Alert.OfError(DisplayName, $"The {invalid.Value.HeaderText} options are not valid.");
                return;
            }

            var options = Copy(UserSettingsProvider.GetSetting(m => m.Options) ?? new OptionsModel());
            foreach (var page in UserOptionsPages)
            {
                page.SaveOptions(options);
            }

            // The pages go on editing what they wrote; the stored options are a copy of it.
            options = Copy(options);

            UserSettingsProvider.StoreSetting(m => m.Options, options);
            ClientEventBroker.PublishClientMessage(new OptionsUpdatedClientMessage(options));

            var errors = ((UserDetailsViewModel)_pages[OptionsSection.UserDetails]).SaveDetails();
            if (errors.Any())
            {
                Alert.OfError(DisplayName, string.Join(Environment.NewLine, errors));
            }
        }

        /// <summary>
        /// Puts the defaults back on the selected page (stored on Save).
        /// </summary>
        public void Reset()
        {
            (SelectedViewModel as IAmAUserOptionsViewModel)?.ResetOptions();
            NotifyOfPropertyChange(nameof(CanSave));
        }

        public void Handle(OptionsValidationRequiredClientMessage message)
        {
            NotifyOfPropertyChange(nameof(CanSave));
        }

        /// <summary>
        /// A copy of the options as the user preference store writes and reads them back.
        /// </summary>
        private static OptionsModel Copy(OptionsModel options) => JsonConvert.DeserializeObject<OptionsModel>(JsonConvert.SerializeObject(options),
            new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });

        public override IViewLayoutModel CreateDefaultLayoutModel(Guid viewId)
        {
            return null;
        }
    }
}
