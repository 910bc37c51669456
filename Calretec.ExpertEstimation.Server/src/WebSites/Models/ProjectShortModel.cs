using System;

namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// Represents a simple client project model. Used when verifying
    /// client versions. 
    /// </summary>
    public class ProjectShortModel
    {
        /// <summary>
        /// Unique project id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// The name of the product.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The unique id of the folder that
        /// contains this project.
        /// </summary>
        public Guid ContainingFolderId { get; set; }

        /// <summary>
        /// The name of the folder that
        /// contains this project.
        /// </summary>
        public string ContainingFolderName { get; set; }
    }
}
