using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    /// <summary>
    /// Asks the screen of the scope to rebuild its user-defined columns from a saved layout.
    /// </summary>
    public class RestoreDynamicColumnsClientRequest : ScopedClientRequestBase
    {
        public RestoreDynamicColumnsClientRequest(Guid scopeId, IViewLayoutModel layoutModel, bool restoreLayout = true)
            : base(scopeId)
        {
            LayoutModel = layoutModel;
            RestoreLayout = restoreLayout;
        }

        public IViewLayoutModel LayoutModel { get; }

        public bool RestoreLayout { get; }
    }
}
