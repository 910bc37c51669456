using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.Analysis;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Graphing;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Graphing
{
    /// <summary>
    /// Outer screen of a graph (e.g. the cash flow and resource flow graphs, each with its content
    /// and options, see ViewIdReference): it shows the graph beside its options pane, which
    /// DisplayOptions shows or hides, and a line per chosen option (OptionsDisplay). The graph's
    /// Refresh ribbon action (RefreshGraphDataClientRequest of this scope) loads the data again.
    /// </summary>
    public abstract class GraphViewModel : ViewModel, IHandle<RefreshGraphDataClientRequest>
    {
        private bool _displayOptions = true;

        protected GraphViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ViewModel graph, ViewModel options)
            : base(clientEventBroker, securityProvider)
        {
            Graph = graph;
            Options = options;
            ShareLockScope();
        }

        public ViewModel Graph { get; }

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

        /// <summary>
        /// Loads the graph's data (with the options now chosen) into the graph.
        /// </summary>
        protected abstract void LoadGraphData();

        public override void PopulateData()
        {
            LoadGraphData();
            IsReady = true;
        }

        public void Handle(RefreshGraphDataClientRequest message)
        {
            if (message.ScopeId != LockScope)
            {
                return;
            }

            message.IsHandled = true;
            LoadGraphData();
        }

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
            (Graph as IActivate)?.Activate();
            (Options as IActivate)?.Activate();
        }

        protected override void OnDeactivate(bool close)
        {
            (Graph as IDeactivate)?.Deactivate(close);
            (Options as IDeactivate)?.Deactivate(close);
            base.OnDeactivate(close);
        }

        private void ShareLockScope()
        {
            (Graph as IUseParentLockScope)?.SetLockScope(LockScope);
            (Options as IUseParentLockScope)?.SetLockScope(LockScope);
        }
    }
}
