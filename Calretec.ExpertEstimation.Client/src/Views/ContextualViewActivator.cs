using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;

namespace Calretec.ExpertEstimation.Client.Views
{
    /// <summary>
    /// Opens the screen of <typeparamref name="TViewModel"/> for an activation context: the
    /// subclass turns the context into the parameters the view model is created with, and the
    /// shell opens it through a <see cref="ViewClientRequest"/>.
    /// </summary>
    public abstract class ContextualViewActivator<TContext, TViewModel> : IContextualViewActivator<TContext>
        where TContext : class, IActivationContext
    {
        protected ContextualViewActivator(IClientEventBroker clientEventBroker)
        {
            ClientEventBroker = clientEventBroker;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        public Type ContextType => typeof(TContext);

        public Type ViewModelType => typeof(TViewModel);

        public bool CanActivate(IActivationContext context) => context is TContext;

        public void Activate(IActivationContext context, bool utiliseExistingView = false)
        {
            if (!(context is TContext typedContext))
            {
                throw new ArgumentException($"{GetType().Name} can't activate a view for a {context?.GetType().Name ?? "null"} context.", nameof(context));
            }

            Activate(typedContext, utiliseExistingView);
        }

        public void Activate(TContext context, bool utiliseExistingView = false)
        {
            var request = new ViewClientRequest(typeof(TViewModel), CreateParameters(context))
            {
                ActivationContext = context,
                UtiliseExistingView = utiliseExistingView
            };

            ClientEventBroker.PublishClientRequest(request, true);
        }

        /// <summary>
        /// The named values the view model is created with.
        /// </summary>
        protected abstract ViewRequestParameter[] CreateParameters(TContext context);
    }
}
