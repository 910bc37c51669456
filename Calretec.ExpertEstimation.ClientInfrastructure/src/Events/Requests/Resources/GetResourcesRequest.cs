using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Resources
{
    /// <summary>
    /// Asks the resources provider for the current project's resources and folders; the handler
    /// fills Resources and Folders in place. AllowCachedResources lets it answer from what the
    /// client already holds instead of asking the server again.
    /// </summary>
    public class GetResourcesRequest : ClientRequestBase
    {
        public GetResourcesRequest(bool allowCachedResources)
        {
            AllowCachedResources = allowCachedResources;
        }

        public bool AllowCachedResources { get; }

        public IResourceModel[] Resources { get; set; } = Array.Empty<IResourceModel>();

        public IFolderModel[] Folders { get; set; } = Array.Empty<IFolderModel>();
    }
}
