namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Resources
{
    /// <summary>
    /// Asks for the current project's estimated total; the handler sets ProjectTotal.
    /// </summary>
    public class GetProjectTotalRequest : ClientRequestBase
    {
        public decimal ProjectTotal { get; set; }
    }
}
