namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// View model contining Server level privilege node models
    /// </summary>
    public class ServerPrivilegesModel
    {
        /// <summary>
        /// Server level privileges
        /// </summary>
        public GroupPrivilegeNodeModel ServerPrivileges { get; set; }
        
        /// <summary>
        /// Project level privileges
        /// </summary>
        public GroupPrivilegeNodeModel ProjectPrivileges { get; set; }
    }
}
