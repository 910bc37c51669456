/*
 * Settings for server backups: target path, whether backups run on a schedule, the period in hours
 * and the triggers. The default constructor sets only a one-hour period, leaving the path null and
 * periodic runs off. The copy constructor takes each value from another instance, and the JSON
 * constructor stores its arguments without checks.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ServerConfigurationAggregate
{
    [ProtoContract(Surrogate = typeof(BackupConfigurationSurrogate))]
    public class BackupConfiguration : IGetPersisted
    {
        public BackupConfiguration()
        {
            BackupPeriodInHours = 1;
        }

        public BackupConfiguration(BackupConfiguration backupConfiguration)
        {
            BackupPath = backupConfiguration.BackupPath;
            RunsPeriodically = backupConfiguration.RunsPeriodically;
            BackupPeriodInHours = backupConfiguration.BackupPeriodInHours;
            Triggers = backupConfiguration.Triggers;
        }

        [JsonConstructor]
        public BackupConfiguration(string backupPath, bool runsPeriodically, double backupPeriodInHours,
            BackupTriggers triggers)
        {
            BackupPath = backupPath;
            RunsPeriodically = runsPeriodically;
            BackupPeriodInHours = backupPeriodInHours;
            Triggers = triggers;
        }

        public string BackupPath { get; set; }

        public bool RunsPeriodically { get; set; }

        public double BackupPeriodInHours { get; set; }

        public BackupTriggers Triggers { get; set; }
    }
}
