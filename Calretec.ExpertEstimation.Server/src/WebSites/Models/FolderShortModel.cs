using System;

namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// Represents a simple folder that can be used when verifying
    /// client.
    /// </summary>
    public class FolderShortModel
    {
        /// <summary>
        /// The id of the parent folder.
        /// </summary>
        public Guid ParentFolder { get; set; }

        /// <summary>
        /// The Id of the folder.
        /// </summary>
        public Guid FolderId { get; set; }

        /// <summary>
        /// The name of the folder.
        /// </summary>
        public string Name { get; set; }
    }
}
