using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// Model to represent a connected user
    /// </summary>
    public class ConnectedUserModel
    {
        /// <summary>
        /// Description of the user's PC
        /// </summary>
        public string[] MachineInformation { get; set; }

        /// <summary>
        /// Unique ID of this user
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The number of instances that this user currently has connected
        /// </summary>
        public int ConnectedInstances { get; set; }

        /// <summary>
        /// The projects that the user has currently open
        /// </summary>
        public string[] OpenProjects { get; set; }

        /// <summary>
        /// The number of currently opened projects by the user
        /// </summary>
        public int OpenProjectCount => OpenProjects?.Count(i => i != "No Project Open") ?? 0;

        /// <summary>
        /// Project ID
        /// </summary>
        public Guid ProjectId { get; set; }

        /// <summary>
        /// The user's user name
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// The user's PC name
        /// </summary>
        public string MachineName { get; set; }
    }
}
