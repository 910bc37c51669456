namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// Model class used to describe a Project List
    /// </summary>
    public class ProjectListModel
    {
        /// <summary>
        /// Gets or sets a <see cref="ProjectsListNodeModel"/> representing the root Project List
        /// </summary>
        public ProjectsListNodeModel ProjectsList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the Project List contains any unassigned content
        /// </summary>
        public bool UnassignedNodesExist { get; set; }
    }
}
