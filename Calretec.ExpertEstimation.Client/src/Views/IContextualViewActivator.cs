using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;

namespace Calretec.ExpertEstimation.Client.Views
{
    /// <summary>
    /// ContextType and ViewModelType let a caller choose the activator for a given context, and
    /// CanActivate confirms the choice before Activate runs.
    /// </summary>
    public interface IContextualViewActivator
    {
        Type ContextType { get; }

        Type ViewModelType { get; }

        bool CanActivate(IActivationContext context);

        /// <summary>
        /// Activate the view for the specified context
        /// </summary>
        /// <param name="context"></param>
        /// <param name="utiliseExistingView">
        /// Use an existing view from the document manager of that view model type - if one exists. Typically this should be false to avoid interaction issues
        /// with ShowAll()/HideAll() on the document manager (which only flags certain views as hidden which might not be what is required).
        /// Alernatively, window activation hooks can be manually managed to get around this
        /// <see cref="ShellDocumentManager.HideAll"/>
        /// </param>
        void Activate(IActivationContext context, bool utiliseExistingView = false);
    }

    /// <summary>
    /// Typed overload, so a caller that already knows the context type does not need to cast.
    /// </summary>
    public interface IContextualViewActivator<in TContext> : IContextualViewActivator
    {
        void Activate(TContext context, bool utiliseExistingView = false);
    }
}
