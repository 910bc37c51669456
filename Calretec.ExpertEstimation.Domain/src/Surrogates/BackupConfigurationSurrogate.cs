/*
 * Carries server backup settings through protobuf serialization: the target path, whether backups
 * repeat, the period in hours and which triggers start a backup. Implicit operators convert to and
 * from BackupConfiguration field for field, and a null configuration converts to null.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ServerConfigurationAggregate;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class BackupConfigurationSurrogate
    {
        public BackupConfigurationSurrogate() { }

        public BackupConfigurationSurrogate(string backupPath, bool runsPeriodically, double backupPeriodInHours,
            BackupTriggers triggers)
        {
            BackupPath = backupPath;
            RunsPeriodically = runsPeriodically;
            BackupPeriodInHours = backupPeriodInHours;
            Triggers = triggers;
        }
        [ProtoMember(1)]
        public string BackupPath { get; }

        [ProtoMember(2)]
        public bool RunsPeriodically { get; }

        /// <summary>
        /// The period is a double in hours, so fractions survive; for example 0.5 round-trips
        /// unchanged.
        /// </summary>
        [ProtoMember(3)]
        public double BackupPeriodInHours { get; }

        /// <summary>
        /// Triggers is stored as its BackupTriggers enum value, so the enum's numeric values must
        /// stay stable for stored configurations to read back the same.
        /// </summary>
        [ProtoMember(4)]
        public BackupTriggers Triggers { get; }

        public static implicit operator BackupConfigurationSurrogate(BackupConfiguration value)
        {
            if (value == null) return null;

            return new BackupConfigurationSurrogate(
                value.BackupPath,
                value.RunsPeriodically,
                value.BackupPeriodInHours,
                value.Triggers);
        }
        public static implicit operator BackupConfiguration(BackupConfigurationSurrogate value)
        {
            if (value == null) return null;
            return new BackupConfiguration(value.BackupPath, value.RunsPeriodically, value.BackupPeriodInHours, value.Triggers);
        }

    }
}
