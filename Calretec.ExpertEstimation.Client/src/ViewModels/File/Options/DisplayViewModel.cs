/*
 * Edits the display section of the options: formatting profiles and the application title text.
 * LoadOptions copies each stored profile into a new model wrapped in a FormattingProfileViewModel,
 * so edits stay on the page until SaveOptions hands those models back. SelectedProfile also acts
 * as the active flag: choosing one marks it active and all others inactive. AddProfile opens the
 * create-profile dialog with the current profiles. The page answers
 * FormattingProfileNameExistsClientRequest through the event broker, so other screens can check a
 * profile name against the names as edited here.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Options
{
    /// <summary>
    /// The Display page of the options: the user's formatting profiles (one of them active) and
    /// the text shown in the application's title. New profiles are named in the create-profile
    /// dialog, which refuses a name already used.
    /// </summary>
    public class DisplayViewModel : ViewModel, IAmAUserOptionsViewModel, IHandle<FormattingProfileNameExistsClientRequest>
    {
        /// <summary>
        /// Makes a new dialog instance for each AddProfile call.
        /// </summary>
        private readonly CreateFormattingProfileViewModel.Factory _createFormattingProfileFactory;
        private readonly IModalDialogProvider _modalDialogProvider;
        private FormattingProfileViewModel _selectedProfile;
        private string _formattedApplicationText;

        public DisplayViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            CreateFormattingProfileViewModel.Factory createFormattingProfileFactory, IModalDialogProvider modalDialogProvider)
            : base(clientEventBroker, securityProvider)
        {
            _createFormattingProfileFactory = createFormattingProfileFactory;
            _modalDialogProvider = modalDialogProvider;
            IsReady = true;
        }

        public string HeaderText => "Display";

        public string Description => null;

        public BindableCollection<FormattingProfileViewModel> FormattingProfiles { get; } = new BindableCollection<FormattingProfileViewModel>();

        /// <summary>
        /// The selected profile is the active one.
        /// </summary>
        public FormattingProfileViewModel SelectedProfile
        {
            get => _selectedProfile;
            set
            {
                if (ReferenceEquals(_selectedProfile, value)) return;
                _selectedProfile = value;
                foreach (var profile in FormattingProfiles)
                {
                    // Exactly the selected profile ends up active; selecting null leaves every
                    // profile inactive.
                    profile.Model.IsActive = ReferenceEquals(profile, value);
                }

                NotifyOfPropertyChange();
                // Tells Caliburn to re-read the Remove guard.
                NotifyOfPropertyChange(nameof(CanRemoveProfile));
            }
        }

        public string FormattedApplicationText
        {
            get => _formattedApplicationText;
            set { if (_formattedApplicationText == value) return; _formattedApplicationText = value; NotifyOfPropertyChange(); }
        }

        public void AddProfile()
        {
            var dialog = _createFormattingProfileFactory();
            // The dialog gets a snapshot array of the current profiles, so its list does not
            // follow later changes to FormattingProfiles.
            dialog.SetKnownProfiles(FormattingProfiles.ToArray());
            _modalDialogProvider.ShowModal(dialog);
            // A cancelled or failed dialog adds nothing and leaves the selection as it was.
            if (!dialog.CompletedSuccessfully)
            {
                return;
            }

            // Only the name is set; the Id and FormattingElements keep the new model's defaults.
            var profile = new FormattingProfileViewModel(new DisplayOptionsFormattingProfileModel { Name = dialog.NewProfileName });
            FormattingProfiles.Add(profile);
            // Going through the setter makes the new profile the active one.
            SelectedProfile = profile;
        }

        public bool CanRemoveProfile => SelectedProfile != null;

        public void RemoveProfile()
        {
            FormattingProfiles.Remove(SelectedProfile);
            // The first remaining profile becomes active; with none left, nothing is active and
            // Remove is disabled.
            SelectedProfile = FormattingProfiles.FirstOrDefault();
        }

        public void LoadOptions(OptionsModel options)
        {
            var display = options.DisplayOptions ?? new DisplayOptionsModel();
            FormattingProfiles.Clear();
            // Both the profile models and their element arrays are new, so removing or adding
            // elements here does not touch the loaded options.
            FormattingProfiles.AddRange(display.FormattingProfiles.Select(p => new FormattingProfileViewModel(new DisplayOptionsFormattingProfileModel
            {
                Id = p.Id,
                Name = p.Name,
                IsActive = p.IsActive,
                FormattingElements = p.FormattingElements.ToArray()
            })));
            // Sets the field and not the property, so the loaded IsActive flags are kept as they
            // are; the setter would rewrite them. If several profiles are active, the first
            // becomes the selection; if none is, the selection is null.
            _selectedProfile = FormattingProfiles.FirstOrDefault(p => p.Model.IsActive);
            NotifyOfPropertyChange(nameof(SelectedProfile));
            NotifyOfPropertyChange(nameof(CanRemoveProfile));
            FormattedApplicationText = display.FormattedApplicationText;
        }

        public void SaveOptions(OptionsModel options)
        {
            // These are the page's own model instances, not copies, so editing the page after a
            // save changes what was saved.
            options.DisplayOptions = new DisplayOptionsModel
            {
                FormattingProfiles = FormattingProfiles.Select(p => p.Model).ToList(),
                FormattedApplicationText = FormattedApplicationText
            };
        }

        public void ResetOptions()
        {
            LoadOptions(new OptionsModel());
        }

        /// <summary>
        /// Whether one of the profiles on this page, other than the one being edited, already has the name.
        /// </summary>
        public void Handle(FormattingProfileNameExistsClientRequest message)
        {
            // The comparison ignores case, so "Default" and "default" clash. The profile being
            // edited is skipped by its Id, so keeping its own name is allowed.
            message.NameExists = FormattingProfiles.Any(p => p.Id != message.CurrentProfileId
                                                             && string.Equals(p.Name, message.ProfileName, StringComparison.OrdinalIgnoreCase));
            // Marks the request as answered for whoever raised it through the broker.
            message.IsHandled = true;
        }

        bool IAmAOptionsViewModel.IsValid()
        {
            return IsValid();
        }
    }
}
