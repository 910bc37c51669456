/*
 * Backs the Advanced settings screen. It restores and saves the chosen theme through the user
 * preference store. It also exposes actions for emailing, exporting and opening log files,
 * requesting an offline install, clearing preferences and reporting administrator status. Log and
 * dialog work is wrapped in IsBusy, and each change to IsBusy also raises a notification for
 * BusyMessage. Theme changes always call GetModel and then Save. Clearing preferences recreates
 * the store and then restarts the process through the access-control service.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Windows;

using Caliburn.Micro;
using DevExpress.Mvvm;
using DevExpress.Xpf.Dialogs;

using Calretec.ProductSelector.UI.Infrastructure;
using Calretec.ProductSelector.UI.Messages;
using Calretec.ProductSelector.UI.Models.UserPreferences;
using Calretec.ProductSelector.Core.Infrastructure;
using Calretec.ProductSelector.Core;

namespace Calretec.ProductSelector.UI.ViewModels
{
    public sealed class AdvancedViewModel : ViewModelBase
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IUserPreferenceStore _userPreferenceStore;
        private readonly IMessageBoxService _messageBoxService;
        private readonly IEmailHelper _emailHelper;
        private readonly IUserAccessControl _userAccessControl;

        private bool _isBusy;
        private string _busyMessage;
        private ThemeInfo _selectedTheme;

        public AdvancedViewModel(
            IEventAggregator eventAggregator,
            IUserPreferenceStore userPreferenceStore,
            IEmailHelper emailHelper,
            IMessageBoxService messageBoxService,
            IUserAccessControl userAccessControl)
            : base(eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _userPreferenceStore = userPreferenceStore;
            _emailHelper = emailHelper;
            _messageBoxService = messageBoxService;
            _userAccessControl = userAccessControl;
            // The saved theme name is matched against the known themes ignoring case, so a stored
            // name differing only in letter case still selects that theme; a name matching none
            // leaves SelectedTheme null.
            var userPreference = _userPreferenceStore.GetModel();
            SelectedTheme = Theme.Themes.FirstOrDefault(
                    t => t.ThemeName.Equals(userPreference.ApplicationThemeName, StringComparison.OrdinalIgnoreCase));
            DisplayName = "Advanced";

            // With no match the first theme is selected and written back, replacing the unknown
            // stored name; this relies on Theme.Themes holding at least one entry.
            if (SelectedTheme == null)
            {
                ChangeTheme(Theme.Themes[0]);
            }
        }

        public ObservableCollection<ThemeInfo> Themes { get; } = Theme.Themes;

        public ThemeInfo SelectedTheme
        {
            get
            {
                return _selectedTheme;
            }

            private set
            {
                _selectedTheme = value;
                NotifyOfPropertyChange(() => SelectedTheme);
            }
        }

        /// <summary>
        /// Sets the bound selection first, then writes the theme name into the preference model and
        /// saves straight away, so every change is persisted as it happens.
        /// </summary>
        public void ChangeTheme(ThemeInfo theme)
        {
            SelectedTheme = theme;
            _userPreferenceStore.GetModel().ApplicationThemeName = theme.ThemeName;
            _userPreferenceStore.Save();
        }

        public async Task EmailLogsAsync()
        {
            // IsBusy stays true for the whole awaited send, so the busy state lasts until the
            // helper's task completes.
            IsBusy = true;
            await _emailHelper.EmailLogsAsync();
            IsBusy = false;
        }

        public void ExportLogs()
        {
            // Busy is raised before the dialog opens and cleared after it closes, whether or not a
            // file was chosen.
            IsBusy = true;

            var saveFileDialog = new DXSaveFileDialog();
            saveFileDialog.Filter = "Zip Files|*.zip";
            saveFileDialog.DefaultExt = "zip";
            saveFileDialog.AddExtension = true;
            DevExpress.Xpf.Dialogs.DXFileDialog fileDialog = saveFileDialog;
            // OverwritePrompt asks before replacing an existing file, and AddExtension with
            // DefaultExt appends .zip when the typed name lacks it.
            saveFileDialog.OverwritePrompt = true;

            fileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // ShowDialog returns a nullable bool, so export only happens on an explicit true;
            // false or null skips both the export and the message.
            if (saveFileDialog.ShowDialog() == true)
            {
                _emailHelper.ExportLogs(saveFileDialog.FileName);

                _messageBoxService.Show(
                    "Log files successfully exported to '" + saveFileDialog.FileName + "'",
                    "Export Log Files",
                    MessageBoxButton.OK);
            }

            IsBusy = false;
        }

        public void OpenLogFile()
        {
            IsBusy = true;

            // Process.Start does not wait for Notepad to exit, so IsBusy drops back to false
            // almost at once.
            System.Diagnostics.Process.Start("notepad.exe", SerilogConstants.GetLogFile());

            IsBusy = false;
        }

        public void OfflineInstall()
        {
            _eventAggregator.PublishOnUIThreadAsync(new OfflineInstallationRequest());
        }

        public void ClearPreferences()
        {
            var result = _messageBoxService.Show(
                "This operation will clear stored preferences.\r\nYes to clear and reset the licence key.\r\nNo to clear without resetting licence key.\r\nThe Product Selector will restart after preferences have been cleared.",
                "Confirmation",
                MessageBoxButton.YesNoCancel,
                MessageBoxImage.Question);

            // Cancel returns before anything is touched, leaving preferences and licence as they
            // were.
            if (result == MessageBoxResult.Cancel)
            {
                return;
            }

            // Yes passes this empty key so the new preferences start without a licence; No copies
            // the current key across before the store is recreated.
            var licenceKey = string.Empty;

            if (result == MessageBoxResult.No)
            {
                licenceKey = _userPreferenceStore.GetLicenceModel().LicenceKey;
            }

            _userPreferenceStore.CreateNew(licenceKey);
            // The restart is requested only after the new preferences have been created.
            _userAccessControl.RestartProcess();
        }

        public void PermissionCheck()
        {
            // The two checks are separate calls: one reports whether this process runs as
            // administrator, the other whether the user has administrative privileges, so all four
            // combinations can appear.
            string isAdminText = _userAccessControl.IsUserAdministrator() ? "Currently running the Product Selector as administrator." : "Not currently running the Product Selector as administrator.";
            string userHasPermissionsText = _userAccessControl.DoesUserHasAdminPermissions() ? "Current user has Administrative privileges." : "Current user does not have Administrative privileges.";
            string fullText = userHasPermissionsText + "\r\n" + isAdminText;

            _messageBoxService.Show(
                    fullText,
                    "Administrative Permission Check",
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);
        }

        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                // Assigning the current value returns early, so no notifications are raised.
                if (value.Equals(_isBusy))
                {
                    return;
                }
                _isBusy = value;
                NotifyOfPropertyChange(() => IsBusy);
                // BusyMessage is re-notified on every IsBusy change, so bindings that combine both
                // refresh together.
                NotifyOfPropertyChange(() => BusyMessage);
            }
        }

        public string BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                if (value == _busyMessage)
                {
                    return;
                }
                _busyMessage = value;
                NotifyOfPropertyChange(() => BusyMessage);
            }
        }
    }
}
