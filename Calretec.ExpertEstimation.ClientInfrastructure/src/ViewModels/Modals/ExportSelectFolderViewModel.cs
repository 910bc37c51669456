/*
 * Backs a popup where the user picks an export folder and chooses whether to open it after export,
 * and saves both choices in user settings. Initialize loads Options and copies the stored values
 * into the bound properties through AssignOptionValues. Browse changes Folder through a folder
 * dialog. Export writes the properties back through UpdateOptionValues, stores Options, marks the
 * popup completed and closes it. Derived classes supply DialogTitle, PreviousFolder and
 * OpenAfterExport, which the load and save steps read and write.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Security;
using System.Dynamic;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.Modals
{
    public abstract class ExportSelectFolderViewModel : PopupViewModel
    {
        #region Fields

        private string _folder;

        protected readonly IUserSettingsProvider UserSettingsProvider;

        protected OptionsModel Options;
        private bool _openOnSuccessfulExport;
        #endregion Fields

        #region Properties
        protected abstract string DialogTitle { get; }

        protected abstract string PreviousFolder { get; set; }

        protected abstract bool OpenAfterExport { get; set; }

        public bool CanExport
        {
            // FilePath returns Folder, and Folder's getter only replaces null, so this is false
            // only after Folder has been set to an empty string.
            get { return !string.IsNullOrEmpty(FilePath); }
        }

        public bool OpenOnSuccessfulExport
        {
            get
            {
                return _openOnSuccessfulExport;
            }

            set
            {
                // Returning early on an unchanged value avoids raising a property-change
                // notification when nothing changed.
                if (Equals(_openOnSuccessfulExport, value)) return;
                _openOnSuccessfulExport = value;
                NotifyOfPropertyChange(() => OpenOnSuccessfulExport);
            }
        }
        #region Properties - Popup

        public override string DisplayName
        {
            get { return "Select Export Folder"; }
        }

        #region Popup Views

        public virtual string FilePathText
        {
            get { return "Export Folder"; }
        }

        public virtual string OpenCheckboxText
        {
            get { return "Open folder on successful export"; }
        }

        public virtual string FilePath
        {
            get { return Folder; }
        }

        #endregion Popup Views
        public string Folder
        {
            // The first read stores the base user data path, so a null folder turns into that
            // default and keeps it.
            get { return _folder ?? (_folder = CommonConstants.BaseUserDataPath); }
            set
            {
                // Ordinal comparison means paths that differ only in letter case still count as a
                // change and raise notifications.
                if (string.Equals(_folder, value, System.StringComparison.Ordinal)) return;

                _folder = value;
                // FilePath and CanExport both derive from Folder, so they are notified here as
                // well; otherwise the bound path text and the export button would show stale
                // values.
                NotifyOfPropertyChange(() => FilePath);
                NotifyOfPropertyChange(() => CanExport);
                NotifyOfPropertyChange(() => Folder);
            }
        }
        #endregion Properties - Popup

        #endregion Properties

        #region Constructors

        protected ExportSelectFolderViewModel(ISecurityProvider securityProvider, IClientEventBroker clientEventBroker,
            IUserSettingsProvider userSettingsProvider)
            : base(clientEventBroker, securityProvider)
        {
            UserSettingsProvider = userSettingsProvider;
        }

        public override ExpandoObject GetPopUpViewSettings()
        {
            // Extends the base window settings into a fixed 500 by 175 window that cannot be
            // resized and shows in the taskbar.
            dynamic settings = base.GetPopUpViewSettings();

            settings.ShowInTaskbar = true;
            settings.ResizeMode = ResizeMode.NoResize;

            settings.Height = 175f;
            settings.MinHeight = 175f;
            settings.Width = 500f;
            settings.MinWidth = 500f;

            return settings;
        }

        #endregion Constructors

        #region Methods

        #region Methods - Interface

        public override System.Collections.Generic.IEnumerable<IResult> Initialize()
        {
            #region Load

            // Export later stores this same Options object, so Initialize must run before Export.
            Options = UserSettingsProvider.GetSetting(m => m.Options);
            AssignOptionValues();

            #endregion Load

            return base.Initialize();
        }

        #endregion Methods - Interface

        #region Methods - Overrides

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            IsReady = true;
        }

        #endregion Methods - Overrides

        #region Methods - Export

        public virtual void Browse()
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.Description = DialogTitle;
                // The fallback applies only when Folder has been set to an empty string, because
                // the Folder getter never returns null.
                dialog.SelectedPath = string.IsNullOrEmpty(Folder) ? CommonConstants.BaseUserDataPath : Folder;
                #region Show OpenFolderDialog

                // Cancelling the dialog leaves Folder unchanged.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    Folder = dialog.SelectedPath;
                }

                #endregion Show OpenFolderDialog
            }
        }

        public IResult Export()
        {
            // Copies the popup's values into Options first, so the stored settings include this
            // session's choices.
            UpdateOptionValues();
            UserSettingsProvider.StoreSetting(s => s.Options, Options);

            // Sets CompletedSuccessfully before the close result is returned.
            CompletedSuccessfully = true;
            return Close.Screen(this);
        }

        protected virtual void AssignOptionValues()
        {
            #region OpenAfterExport

            OpenOnSuccessfulExport = OpenAfterExport;
            // A remembered folder that no longer exists on disk falls back to the base user data
            // path.
            Folder = Directory.Exists(PreviousFolder)
                ? PreviousFolder
                : CommonConstants.BaseUserDataPath;

            #endregion OpenAfterExport
        }

        protected virtual void UpdateOptionValues()
        {
            OpenAfterExport = OpenOnSuccessfulExport;

            // A folder that does not exist on disk is not saved, so the previously remembered
            // folder stays in place.
            if (Directory.Exists(Folder))
            {
                PreviousFolder = Folder;
            }

        }

        #endregion Methods - Export

        #endregion Methods
    }
}
