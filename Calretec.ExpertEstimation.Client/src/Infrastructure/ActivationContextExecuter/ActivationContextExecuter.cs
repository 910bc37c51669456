using System;
using System.Collections;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Infrastructure.ActivationContextExecuter
{
    /// <summary>
    /// Carries out the activation context handed to the screen of its lock scope
    /// (InitializeWithClientMessage: when the screen opened for a context has loaded, or when an
    /// open screen is brought forward for another one): it selects the page, activates the child
    /// view, runs the action, filters the grid, and focuses the row whose Id the context names.
    /// </summary>
    public class ActivationContextExecuter : IActivationContextExecuter, IHandle<InitializeWithClientMessage>
    {
        private readonly Lazy<WorkspaceViewModel> _workspace;
        private readonly IContextActivator _contextActivator;

        public ActivationContextExecuter(Lazy<WorkspaceViewModel> workspace, IContextActivator contextActivator)
        {
            _workspace = workspace;
            _contextActivator = contextActivator;
        }

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        public void Handle(InitializeWithClientMessage message)
        {
            var viewModel = _workspace.Value.Items.Select(t => t.ChildViewModel).FirstOrDefault(v => v.LockScope == LockScope);
            if (viewModel is IHaveActivationContext target && message.ActivationContext != null)
            {
                Caliburn.Micro.Execute.OnUIThread(() => Apply(message.ActivationContext, target));
            }
        }

        private void Apply(IActivationContext context, IHaveActivationContext viewModel)
        {
            (context as ISelectAPageActivationContext)?.SetSelectedPage(viewModel);
            (context as IActivateAChildViewActivationContext)?.ActivateChildView(viewModel, _contextActivator);
            var grid = ((viewModel as IViewAware)?.GetView() as IHaveAGrid)?.Grid;
            if (grid != null)
            {
                (context as IFilterActivationContext)?.ApplyFilter((IHaveAGrid)((IViewAware)viewModel).GetView());
                if (context is IHighlightByIdActivationContext highlight)
                {
                    var row = (grid.ItemsSource as IEnumerable)?.Cast<object>()
                        .FirstOrDefault(r => r.GetType().GetProperty("Id")?.GetValue(r) is Guid id && id == highlight.Id);
                    if (row != null)
                    {
                        grid.CurrentItem = row;
                    }
                }
            }

            (context as IPerformAnActionActivationContext)?.PerformAction(viewModel);
        }
    }
}
