namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// View model containing a simple representation of a 
    /// group.
    /// </summary>
    public class ServerPrivilegesOptionsModel
    {
        /// <summary>
        /// Inherit Server privileges when copying users and user groups to the new server node setting
        /// </summary>
        public bool inheritWhenCopying { get; set; }
    }
}
