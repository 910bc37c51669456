namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// Model to represent a list of connected users
    /// </summary>
    public class ConnectedUsersDataModel
    {
        /// <summary>
        /// The currently connected users
        /// </summary>
        public ConnectedUserModel[] Users { get; set; }

        /// <summary>
        /// The number of users currently connected
        /// </summary>
        public int TotalUsers { get; set; }

        /// <summary>
        /// The number of instances all connected users currently have
        /// </summary>
        public int TotalInstances { get; set; }

        /// <summary>
        /// The total number of projects that are currently open
        /// </summary>
        public int OpenProjectCount { get; set; }
    }
}
