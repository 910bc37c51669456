namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    /// <summary>
    /// The backup agent takes care of backing up the servers database.
    /// </summary>
    public interface IBackupAgent
    {
        /// <summary>
        /// Set the new scheduled backup period.
        /// </summary>
        /// <param name="backupPeriodInHours">The period in hours.</param>
        void SetScheduledBackupPeriod(double backupPeriodInHours);
    }
}
