using System;
using System.Collections.Generic;
using System.IO;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.Modals
{
    /// <summary>
    /// Base for export dialogs that pick a target spreadsheet file (ExportSelectFileView: Browse,
    /// Export, Cancel). Subclasses say where the previous folder and the open-after-export choice
    /// are kept in the options, and may give a suffix for the proposed file name.
    /// </summary>
    public abstract class ExportSelectFileViewModel : PopupViewModel
    {
        private string _filePath;
        private bool _openOnSuccessfulExport;

        protected readonly IUserSettingsProvider UserSettingsProvider;

        protected OptionsModel Options;

        protected ExportSelectFileViewModel(ISecurityProvider securityProvider, IClientEventBroker clientEventBroker,
            IUserSettingsProvider userSettingsProvider)
            : base(clientEventBroker, securityProvider)
        {
            UserSettingsProvider = userSettingsProvider;
        }

        protected abstract string DialogTitle { get; }

        protected abstract string PreviousFolder { get; }

        protected abstract bool OpenAfterExport { get; }

        /// <summary>
        /// Appended to the date in the proposed file name.
        /// </summary>
        protected string FilenameSuffix { get; set; }

        public string FilePath
        {
            get => _filePath;
            set
            {
                if (string.Equals(_filePath, value, StringComparison.Ordinal)) return;
                _filePath = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(CanExport));
            }
        }

        public bool OpenOnSuccessfulExport
        {
            get => _openOnSuccessfulExport;
            set
            {
                if (_openOnSuccessfulExport == value) return;
                _openOnSuccessfulExport = value;
                NotifyOfPropertyChange();
            }
        }

        public bool CanExport => !string.IsNullOrEmpty(FilePath);

        public override IEnumerable<IResult> Initialize()
        {
            // Options must be loaded before the subclass values that read them.
            Options = UserSettingsProvider.GetSetting(m => m.Options);
            OpenOnSuccessfulExport = OpenAfterExport;

            return base.Initialize();
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            IsReady = true;
        }

        public void Browse()
        {
            var dialog = new Microsoft.Win32.SaveFileDialog
            {
                Title = DialogTitle,
                Filter = "Excel Files|*.xlsx",
                DefaultExt = ".xlsx",
                // A remembered folder that no longer exists falls back to the base user data path.
                InitialDirectory = Directory.Exists(PreviousFolder) ? PreviousFolder : CommonConstants.BaseUserDataPath,
                FileName = DateTime.Today.ToString("yyyy-MM-dd") + FilenameSuffix + ".xlsx"
            };

            if (dialog.ShowDialog() == true)
            {
                FilePath = dialog.FileName;
            }
        }

        public IResult Export()
        {
            // Set before closing so the caller can tell a completed export from a cancel.
            CompletedSuccessfully = true;
            return Close.Screen(this);
        }

        public void Cancel()
        {
            TryClose(false);
        }
    }
}
