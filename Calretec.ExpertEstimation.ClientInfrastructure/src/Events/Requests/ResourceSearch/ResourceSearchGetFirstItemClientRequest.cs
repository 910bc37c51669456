namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ResourceSearch
{
    /// <summary>
    /// Asks the resource search view for the first row of its results grid.
    /// </summary>
    public class ResourceSearchGetFirstItemClientRequest : ClientRequestBase
    {
        public object Item { get; set; }
    }
}
