using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis
{
    /// <summary>
    /// Outer screen of an analysis (the analysis screens come in threes: this screen, its content
    /// and its options, see ViewIdReference): it shows the content (Analysis) beside its options
    /// pane (Options), which DisplayOptions shows or hides, and a line per chosen option
    /// (OptionsDisplay) above them. Content and options that use their parent's lock scope work in
    /// this screen's scope, and so does the options pane's view.
    /// </summary>
    public abstract class AnalysisViewModel : ViewModel
    {
        private bool _displayOptions = true;

        protected AnalysisViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ViewModel analysis, ViewModel options)
            : base(clientEventBroker, securityProvider)
        {
            Analysis = analysis;
            Options = options;
            ShareLockScope();
        }

        public ViewModel Analysis { get; }

        public ViewModel Options { get; }

        public bool DisplayOptions
        {
            get => _displayOptions;
            set
            {
                if (_displayOptions == value) return;
                _displayOptions = value;
                NotifyOfPropertyChange();
            }
        }

        public BindableCollection<string> OptionsDisplay { get; } = new BindableCollection<string>();

        public override void SetLockScope(System.Guid lockScope)
        {
            base.SetLockScope(lockScope);
            ShareLockScope();
        }

        /// <summary>
        /// Replaces the lines describing the chosen options.
        /// </summary>
        protected void SetOptionsDisplay(IEnumerable<string> lines)
        {
            OptionsDisplay.Clear();
            OptionsDisplay.AddRange(lines);
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            (Analysis as IActivate)?.Activate();
            (Options as IActivate)?.Activate();
        }

        protected override void OnDeactivate(bool close)
        {
            (Analysis as IDeactivate)?.Deactivate(close);
            (Options as IDeactivate)?.Deactivate(close);
            base.OnDeactivate(close);
        }

        private void ShareLockScope()
        {
            (Analysis as IUseParentLockScope)?.SetLockScope(LockScope);
            (Options as IUseParentLockScope)?.SetLockScope(LockScope);
        }
    }
}
