using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// Model to contain list of groups
    /// </summary>
    public class GroupListModel
    {
        /// <summary>
        /// A list of summary group information for all the groups that exist
        /// </summary>
        public IEnumerable<GroupShortModel> Groups { get; set; }
    }
}
