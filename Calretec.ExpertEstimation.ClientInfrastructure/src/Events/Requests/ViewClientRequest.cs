namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    /// <summary>
    /// Asks the shell to open (or bring forward) the screen of the given view model type; the
    /// parameters are handed to the new view model by name.
    /// </summary>
    public class ViewClientRequest : ClientRequestBase
    {
        public ViewClientRequest(Type viewModelType, params ViewRequestParameter[] parameters)
        {
            ViewModelType = viewModelType;
            Parameters = parameters ?? Array.Empty<ViewRequestParameter>();
        }

        public Type ViewModelType { get; }

        public IReadOnlyList<ViewRequestParameter> Parameters { get; }

        /// <summary>
        /// What the opened screen should do (filter, highlight, select a page ...); null for none.
        /// </summary>
        public Interfaces.ActivationContext.IActivationContext ActivationContext { get; set; }

        /// <summary>
        /// Bring forward an open screen of the view model type instead of opening a new one.
        /// </summary>
        public bool UtiliseExistingView { get; set; }
    }
}
