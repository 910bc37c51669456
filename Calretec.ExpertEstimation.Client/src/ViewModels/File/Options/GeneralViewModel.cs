/*
 * Holds the four settings of the General options page as properties that notify on change.
 * LoadOptions copies them from the GeneralOptions section of an OptionsModel, and SaveOptions
 * replaces that section with a new model built from the current values. ResetOptions reloads from
 * a new OptionsModel, so the defaults are whatever those model constructors give. Edits stay in
 * the fields until SaveOptions is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;
using Serilog.Events;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Options
{
    /// <summary>
    /// The General page of the options: automatic editing, the prompt on close, software-only
    /// rendering and the logging level, copied from GeneralOptions and back.
    /// </summary>
    public class GeneralViewModel : ViewModel, IAmAUserOptionsViewModel
    {
        private bool _isAutomaticEditingEnabled;
        private bool _isPromptOnCloseEnabled;
        private bool _useSoftwareOnlyRendering;
        private LogEventLevel _loggingLevel;

        public GeneralViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            // The page has nothing to fetch, so it is marked ready as soon as it is built.
            IsReady = true;
        }

        public string HeaderText => "General";

        public string Description => null;

        /// <summary>
        /// Offers every LogEventLevel value, ordered by its underlying number. The sequence is
        /// rebuilt on each read.
        /// </summary>
        public IEnumerable<LogEventLevel> LoggingLevels => Enum.GetValues(typeof(LogEventLevel)).Cast<LogEventLevel>();

        public bool IsAutomaticEditingEnabled
        {
            get => _isAutomaticEditingEnabled;
            // The setter returns early on an equal value, so bindings are not told of a
            // non-change; the other three properties do the same.
            set { if (_isAutomaticEditingEnabled == value) return; _isAutomaticEditingEnabled = value; NotifyOfPropertyChange(); }
        }

        public bool IsPromptOnCloseEnabled
        {
            get => _isPromptOnCloseEnabled;
            set { if (_isPromptOnCloseEnabled == value) return; _isPromptOnCloseEnabled = value; NotifyOfPropertyChange(); }
        }

        public bool UseSoftwareOnlyRendering
        {
            get => _useSoftwareOnlyRendering;
            set { if (_useSoftwareOnlyRendering == value) return; _useSoftwareOnlyRendering = value; NotifyOfPropertyChange(); }
        }

        public LogEventLevel LoggingLevel
        {
            get => _loggingLevel;
            set { if (_loggingLevel == value) return; _loggingLevel = value; NotifyOfPropertyChange(); }
        }

        public void LoadOptions(OptionsModel options)
        {
            // A missing GeneralOptions section loads as the defaults of a new GeneralOptionsModel
            // instead of throwing.
            var general = options.GeneralOptions ?? new GeneralOptionsModel();
            IsAutomaticEditingEnabled = general.IsAutomaticEditingEnabled;
            IsPromptOnCloseEnabled = general.IsPromptOnCloseEnabled;
            UseSoftwareOnlyRendering = general.UseSoftwareOnlyRendering;
            LoggingLevel = general.LoggingLevel;
        }

        public void SaveOptions(OptionsModel options)
        {
            // The section is replaced by a new object rather than edited, so the previous
            // GeneralOptionsModel instance is left unchanged.
            options.GeneralOptions = new GeneralOptionsModel
            {
                IsAutomaticEditingEnabled = IsAutomaticEditingEnabled,
                IsPromptOnCloseEnabled = IsPromptOnCloseEnabled,
                UseSoftwareOnlyRendering = UseSoftwareOnlyRendering,
                LoggingLevel = LoggingLevel
            };
        }

        public void ResetOptions()
        {
            // Loading a fresh OptionsModel puts the defaults back on this page only; they are
            // stored when SaveOptions next runs.
            LoadOptions(new OptionsModel());
        }

        /// <summary>
        /// The explicit interface member forwards to the base ViewModel's IsValid, so this page is
        /// valid exactly when that validation passes.
        /// </summary>
        bool IAmAOptionsViewModel.IsValid()
        {
            return IsValid();
        }
    }
}
