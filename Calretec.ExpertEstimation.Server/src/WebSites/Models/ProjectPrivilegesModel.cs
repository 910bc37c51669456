namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// Provides privilege information about a project or projects.
    /// </summary>
    public class ProjectPrivilegesModel
    {
        /// <summary>
        /// Inherited flag
        /// </summary>
        public bool IsInherited { get; set; }

        /// <summary>
        /// The type of group.
        /// </summary>
        public GroupPrivilegeNodeModel ProjectPrivileges { get; set; }
    }
}
