namespace Calretec.ExpertEstimation.ClientInfrastructure.Models
{
    /// <summary>
    /// A project the user opened recently and the server it lives on.
    /// </summary>
    public class RecentProject
    {
        public Guid ProjectId { get; set; }

        public string ProjectName { get; set; }

        public Uri ServerUri { get; set; }

        public DateTime LastOpened { get; set; }
    }
}
