namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// Backup options model used to hold and validate the user's selection from the Admin backup page
    /// </summary>
    public class BackupOptionsModel
    {
        /// <summary>
        /// Backup path selected by the admin to be used for all server backup jobs
        /// </summary>
        public string BackupPath { get; set; }

        /// <summary>
        /// Backups of projects on load are enabled
        /// </summary>
        public bool EnableBackupOnLoad { get; set; }

        /// <summary>
        /// Backups of projects on unload are enabled
        /// </summary>
        public bool EnableBackupOnUnload { get; set; }

        /// <summary>
        /// Periodic backup is enabled
        /// </summary>
        public bool EnablePeriodicBackup { get; set; }

        /// <summary>
        /// Specify whether database file should be backed up on every database file deletion event
        /// </summary>
        public bool BackupOnDelete { get; set; }

        /// <summary>
        /// Frequency of periodic backup in hours
        /// </summary>
        public double BackupPeriod { get; set; }
    }
}
