/*
 * Presents a list of subcontractor comparisons and lets the user confirm one. The constructor
 * preselects the first entry. Errors yields a message when nothing is selected or when the current
 * project lacks the view-details privilege, and CanOk is true only when that message is empty. A
 * selection change re-notifies both. Ok and DoubleClick close with success only while CanOk holds.
 * Cleanup sets a flag that blanks Errors and disables Ok, then drops the list and the selection.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Windows;
using Caliburn.Micro;
using Castle.Core;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.SubcontractorComparison.ComparisonDetails;

namespace Calretec.ExpertEstimation.Client.ViewModels.GoToSubcontractorComparison
{
    using Resources = Calretec.ExpertEstimation.Client.Properties.Resources;
    public class GoToSubcontractorComparisonViewModel : PopupViewModel
    {
        /// <summary>
        /// Factory signature that takes only the comparison items; the remaining constructor
        /// arguments are services.
        /// </summary>
        public delegate GoToSubcontractorComparisonViewModel Factory(
            SelectSubcontractorComparisonItemViewModel[] subcontractorComparisonModels);
        
        /// <summary>
        /// Set once by Cleanup. From then on Errors is empty and CanOk is false.
        /// </summary>
        private bool _cleanUp;

        private SelectSubcontractorComparisonItemViewModel[] _subcontractorComparisonModels;

        public SelectSubcontractorComparisonItemViewModel[] SubcontractorComparisonModels
        {
            get => _subcontractorComparisonModels;
            set
            {
                if (Equals(_subcontractorComparisonModels, value))
                {
                    return;
                }

                _subcontractorComparisonModels = value;
                NotifyOfPropertyChange(nameof(SubcontractorComparisonModels));
            }
        }

        private SelectSubcontractorComparisonItemViewModel _selectedSubcontractorComparison;

        public SelectSubcontractorComparisonItemViewModel SelectedSubcontractorComparison
        {
            get => _selectedSubcontractorComparison;
            set
            {
                // Selection identity is compared by reference, so an equal but distinct instance
                // still counts as a change.
                if (ReferenceEquals(_selectedSubcontractorComparison, value))
                {
                    return;
                }

                _selectedSubcontractorComparison = value;
                // Errors and CanOk depend on the selection, so their bindings are refreshed along
                // with it.
                NotifyOfPropertyChange(nameof(Errors));
                NotifyOfPropertyChange(nameof(CanOk));
                NotifyOfPropertyChange(nameof(SelectedSubcontractorComparison));
            }
        }

        public string Errors
        {
            get
            {
                // The checks run in order and return the first message that applies. The privilege
                // check is evaluated again on every read.
                if (_cleanUp)
                {
                    return string.Empty;
                }

                if (SelectedSubcontractorComparison == null)
                {
                    return Resources.NoItemSelectedErrorMessage;
                }

                if (!SecurityProvider.HasAccessForCurrentProject<ViewSubcontractorComparisonDetailsPrivilege>())
                {
                    return Resources.PrivilegeDisallowedError;
                }

                return string.Empty;
            }
        }

        public bool CanOk => !_cleanUp && Errors.IsNullOrWhiteSpace();

        public GoToSubcontractorComparisonViewModel(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            SelectSubcontractorComparisonItemViewModel[] subcontractorComparisonModels)
            : base(clientEventBroker, securityProvider)
        {
            SubcontractorComparisonModels = subcontractorComparisonModels;
            // The array must be non-null and hold at least one element, since index 0 is read
            // unconditionally.
            SelectedSubcontractorComparison = SubcontractorComparisonModels[0];
            DisplayName = Resources.NavigateToSubcontractorComparison;
        }

        public override ExpandoObject GetPopUpViewSettings()
        {
            dynamic settings = base.GetPopUpViewSettings();

            settings.ShowInTaskbar = true;
            settings.ResizeMode = ResizeMode.CanResizeWithGrip;

            // The opening size is also the minimum, so the window can grow with the grip but never
            // shrink below 743 by 476.
            settings.Height = 476;
            settings.MinHeight = 476;
            settings.Width = 743;
            settings.MinWidth = 743;

            return settings;
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            // The popup reports ready only after its view has loaded.
            IsReady = true;
        }

        public IEnumerable<IResult> DoubleClick()
        {
            // Routes a double-click through Ok, so the same CanOk check applies.
            yield return Ok();
        }

        public IResult Ok()
        {
            if (!CanOk)
            {
                // When the selection is invalid, this returns Stop.Now() and does not close the
                // popup.
                return Stop.Now();
            }
            CompletedSuccessfully = true;

            return Close.Screen(this);
        }

        public void Cleanup()
        {
            // The flag is set first so that the notifications raised by the two setters below
            // report empty Errors and a false CanOk rather than the no-selection message.
            _cleanUp = true;
            SubcontractorComparisonModels = null;
            SelectedSubcontractorComparison = null;
        }
    }
}
