using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// Model class used to represent Project List nodes.
    /// </summary>
    public class ProjectsListNodeModel
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="ProjectsListNodeModel"/> class.
        /// </summary>
        public ProjectsListNodeModel()
        {
            // Children starts as an empty list, so leaf nodes serialise as [] and can be added to
            // without a null check. A node whose Id is Guid.Empty is treated as the root by
            // IsRoot, so other nodes need real ids. ParentId stays null unless set.
            this.Children = new List<ProjectsListNodeModel>();
        }

        /// <summary>
        /// Gets or sets the node's unique identifier.
        /// The node with <see cref="Guid.Empty"/> is the Project List root.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the human-readable node label
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets a list of child nodes in the Project List hierarchy.
        /// </summary>
        public IList<ProjectsListNodeModel> Children { get; set; }

        /// <summary>
        /// Gets the string representation of the node type
        /// </summary>
        public string Type => this.IsContainerNode ? "Folder" : "Project";

        /// <summary>
        /// Gets or sets a value indicating whether the node is a Project (false) or Folder (true)
        /// </summary>
        public bool IsContainerNode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the node's privileges are inherited from its container
        /// </summary>
        public bool IsInherited { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the selection checkbox on the node is checked
        /// </summary>
        public bool Selected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the node has explicit privileges assigned to it for the currently selected group
        /// </summary>
        public bool PrivilegesAssigned { get; set; }

        /// <summary>
        /// Gets a value indicating whether this node is the root of the Project List
        /// </summary>
        public bool IsRoot => this.Id == Guid.Empty;

        /// <summary>
        /// Gets or sets optional identifier of the node's container
        /// </summary>
        public Guid? ParentId { get; set; }
    }
}
