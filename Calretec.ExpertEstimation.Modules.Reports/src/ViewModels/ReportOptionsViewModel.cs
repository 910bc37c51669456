/*
 * Base view model for one report's display options. On construction it restores a typed options
 * model from the user preference store, fills a blank title from resources and reads the shared
 * reporting options and roundings. Afterwards, every change on the options model, and every
 * property change on the view model except IsDirty and Summary, goes through SetDirty. SetDirty
 * raises IsDirty, refreshes Summary and publishes a dirty-changed message. ConfigureOptionsModel
 * can swap in a model deserialized from a configuration DTO, and Save writes the current model
 * back to the store.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Reports;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Messages.Messages;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels
{
    /// <summary>
    /// The new() constraint matches XmlSerializer's need for a parameterless constructor on
    /// TOptionsModel, which XmlDeserializeObject relies on.
    /// </summary>
    public abstract class ReportOptionsViewModel<TOptionsModel, TReportDto> : ViewModel, IReportOptionsViewModel, IHandle<GetCurrentReportOptionsModelClientRequest> where TOptionsModel : ReportDisplayOptionsModel, new() where TReportDto : ReportDto
    {
        private bool _isDirty;
        private bool _optionsUnavailable;
        private TOptionsModel _reportOptionsModel;
        private bool _reportOptionsLoadedFromView;
        private bool _reportOptionsLoaded;
        protected readonly IUserPreferenceStore _userPreferenceStore;
        private readonly ReportOptionsModel _generalReportingOptions;
        private DisplayRoundings _displayRoundings;

        protected ReportOptionsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IUserPreferenceStore userPreferenceStore) : base(clientEventBroker, securityProvider)
        {
            _userPreferenceStore = userPreferenceStore;
            // The model must be loaded before the title check below reads ReportTitle from it.
            LoadReportOptionsModelFromUserSettings();

            if (_reportOptionsModel.ReportTitle.IsNullOrWhiteSpace())
            {
                ResetReportTitleToDefault();
            }

            // This handler is bound to this model instance only, so ConfigureOptionsModel attaches
            // it again to each replacement model.
            _reportOptionsModel.PropertyChanged += (s, e) => SetDirty();

            var userSettings = _userPreferenceStore.GetOrCreate<ClientInfrastructure.Models.UserSettings.UserSettingsModel>();
            _generalReportingOptions = userSettings.Options.ReportOptions;
            DisplayRoundings = userSettings.Options.DisplayRoundings;

            // This is attached after the initial DisplayRoundings assignment, so setting up the
            // constructor does not mark the view model dirty.
            this.PropertyChanged += (sender, args) => { MarkDirty(args.PropertyName); };

            IsReady = true;
        }

        private void LoadReportOptionsModelFromUserSettings()
        {
            _reportOptionsModel = _userPreferenceStore.GetOrCreate<TOptionsModel>();
            AfterReportModelRestoredFromUserSettings();
        }

        protected virtual void AfterReportModelRestoredFromUserSettings()
        {
        }

        private void ResetReportTitleToDefault()
        {
            // GetType() returns the concrete derived type, so each report subclass looks up its
            // own default-name resource key. ResourceManager.GetString returns null when the key
            // has no resource.
            _reportOptionsModel.ReportTitle = Properties.Resources.ResourceManager.GetString(GetType().ToReportDefaultNameResourceKey());
        }

        public bool IsDirty
        {
            get => _isDirty;
            set
            {
                // The equality guard stops repeated notifications. SetDirty still publishes its
                // message on every call, even when IsDirty is already true.
                if (Equals(_isDirty, value))
                {
                    return;
                }

                _isDirty = value;
                NotifyOfPropertyChange();
            }
        }

        public bool OptionsUnavailable
        {
            get => _optionsUnavailable;
            set
            {
                if (Equals(_optionsUnavailable, value))
                {
                    return;
                }

                _optionsUnavailable = value;
                NotifyOfPropertyChange();
            }
        }

        public void ConfigureOptionsModel(ReportConfigurationDto dto)
        {
            // A null DTO leaves the current model and both loaded flags unchanged.
            if (dto is null)
            {
                return;
            }

            //This flag must be set true even if the report is not configured
            ReportOptionsLoaded = true;
            // If either flag actually changes value, its notification reaches the view model's
            // PropertyChanged handler, so MarkDirty marks the view model dirty.
            ReportOptionsLoadedFromView = dto.LoadedDirectlyFromView;
            // The whole model is replaced, not merged. A null SerializedModel makes StringReader
            // throw, and malformed XML makes Deserialize throw InvalidOperationException.
            _reportOptionsModel = XmlDeserializeObject(dto.SerializedModel);
            _reportOptionsModel.PropertyChanged += (s, e) => SetDirty();
        }

        public void OnReportCreated()
        {
            // Clearing a flag that was true also raises a notification, which routes through
            // MarkDirty and marks the view model dirty.
            ReportOptionsLoadedFromView = false;
        }

        private static TOptionsModel XmlDeserializeObject(string serializedModel)
        {
            var serializer = new XmlSerializer(typeof(TOptionsModel));
            using var reader = new StringReader(serializedModel);
            return (TOptionsModel)serializer.Deserialize(reader);
        }

        public virtual IEnumerable<string> Summary
        {
            get
            {
                // A blank replacement is shown as a single space. An empty ZeroValueReplacement
                // therefore produces lines such as "Replace zero value Rates with ' '".
                var symbolText = GeneralReportingOptions.ZeroValueReplacement.IsNullOrWhiteSpace() ? " " : GeneralReportingOptions.ZeroValueReplacement;

                // The title line is always yielded first. The other lines appear only when their
                // option is set. Because of yield return, the lines are rebuilt on every
                // enumeration.
                yield return $"Report Title: {_reportOptionsModel.ReportTitle}";

                if (_reportOptionsModel.ReportNumber.IsNotNullOrWhiteSpace())
                {
                    yield return $"Report Number: {_reportOptionsModel.ReportNumber}";
                }

                if (_reportOptionsModel.ReplaceZeroValueQuantity)
                {
                    yield return $"Replace zero value Quantities with '{symbolText}'";
                }

                if (_reportOptionsModel.ReplaceZeroValueRate)
                {
                    yield return $"Replace zero value Rates with '{symbolText}'";
                }

                if (_reportOptionsModel.ReplaceZeroValueTotal)
                {
                    yield return $"Replace zero value Totals with '{symbolText}'";
                }

                if (_reportOptionsModel.ReplaceZeroValuePercentage)
                {
                    yield return $"Replace zero value Percentages with '{symbolText}'";
                }

                if (_reportOptionsModel.ShowTenderNumber)
                {
                    yield return "Show Tender Number";
                }

                if (_reportOptionsModel.UseUserDefinedPageBreaks)
                {
                    // This line's text comes from the model itself, not from a fixed string.
                    yield return _reportOptionsModel.IncludePageBreaksText;
                }
            }
        }

        public void ResetReportTitle()
        {
            ResetReportTitleToDefault();
        }

        /// <summary>
        /// The report title is not copied, so the current model keeps its own title.
        /// </summary>
        protected virtual void MigrateGeneralReportOptions(ReportDisplayOptionsModel displayOptionsModel)
        {
            ReportOptionsModel.ReportNumber = displayOptionsModel.ReportNumber;
            ReportOptionsModel.ShowTenderNumber = displayOptionsModel.ShowTenderNumber;
            ReportOptionsModel.ReplaceZeroValueQuantity = displayOptionsModel.ReplaceZeroValueQuantity;
            ReportOptionsModel.ReplaceZeroValueRate = displayOptionsModel.ReplaceZeroValueRate;
            ReportOptionsModel.ReplaceZeroValueTotal = displayOptionsModel.ReplaceZeroValueTotal;
            ReportOptionsModel.ReplaceZeroValuePercentage = displayOptionsModel.ReplaceZeroValuePercentage;
            ReportOptionsModel.UseUserDefinedPageBreaks = displayOptionsModel.UseUserDefinedPageBreaks;
        }

        /// <summary>
        /// Callers get the live instance, and that instance becomes stale once
        /// ConfigureOptionsModel replaces the model.
        /// </summary>
        public TOptionsModel ReportOptionsModel => _reportOptionsModel;

        public bool ReportOptionsLoadedFromView
        {
            get => _reportOptionsLoadedFromView;
            private set
            {
                if (Equals(_reportOptionsLoadedFromView, value))
                {
                    return;
                }

                _reportOptionsLoadedFromView = value;
                NotifyOfPropertyChange();
            }
        }

        public bool ReportOptionsLoaded
        {
            get => _reportOptionsLoaded;
            private set
            {
                if (Equals(_reportOptionsLoaded, value))
                {
                    return;
                }

                _reportOptionsLoaded = value;
                NotifyOfPropertyChange();
            }
        }

        public ReportOptionsModel GeneralReportingOptions => _generalReportingOptions;

        public DisplayRoundings DisplayRoundings
        {
            get => _displayRoundings;
            protected set
            {
                // Comparison is by reference, so a new DisplayRoundings object with identical
                // values still notifies and, once the constructor has finished, marks the view
                // model dirty.
                if (ReferenceEquals(_displayRoundings, value))
                {
                    return;
                }

                _displayRoundings = value;
                NotifyOfPropertyChange();
            }
        }

        public virtual void SetData(TReportDto dto)
        {
        }

        public virtual void Save()
        {
            // Only the options model is persisted, and IsDirty is left set.
            _userPreferenceStore.AddOrUpdate(_reportOptionsModel);
        }

        protected void SetDirty()
        {
            IsDirty = true;
            // Summary is derived from the model, so bound views must re-enumerate it after any
            // change.
            NotifyOfPropertyChange(nameof(Summary));
            // LockScope comes from the base view model and goes into the message.
            ClientEventBroker.PublishClientMessage(new ReportOptionsIsDirtyChangedClientMessage(LockScope));
        }

        protected virtual void MarkDirty(string propertyName)
        {
            // These two names are raised by SetDirty itself. Skipping them stops SetDirty from
            // recursing endlessly through the view model's PropertyChanged handler.
            if (propertyName is nameof(IsDirty) or nameof(Summary))
            {
                return;
            }

            SetDirty();
        }

        public void Handle(GetCurrentReportOptionsModelClientRequest message)
        {
            // The requester receives the same instance this view model holds, so edits it makes to
            // the model raise the attached handler and mark the view model dirty.
            message.OptionsModel = _reportOptionsModel;
            message.IsHandled = true;
        }
    }
}
