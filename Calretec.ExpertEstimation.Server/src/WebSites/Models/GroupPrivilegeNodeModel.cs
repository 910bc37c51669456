using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// View Model class for displaying privileges as a hierarchical tree.
    /// </summary>
    public class GroupPrivilegeNodeModel
    {
        /// <summary>
        /// Sets up the Id.
        /// </summary>
        public GroupPrivilegeNodeModel()
        {
            // Each new instance gets a fresh random Id, so node ids are not stable between
            // requests. A deserialised instance keeps the Id from the payload, because the setter
            // runs after this constructor.
            this.Id = Guid.NewGuid();
        }

        /// <summary>
        /// Id of the node.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Name of the node.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Is root node.
        /// </summary>
        public bool RootNode { get; set; }

        /// <summary>
        /// Is granted.
        /// </summary>
        public bool Granted { get; set; }

        /// <summary>
        /// List of Privileges.
        /// </summary>
        public GroupPrivilegeModel[] Privileges { get; set; }

        /// <summary>
        /// List of child tree nodes.
        /// </summary>
        public GroupPrivilegeNodeModel[] Children { get; set; }
    }
}
