/*
 * Maps a ProjectArchivingConfiguration, which holds an archiving period and its period type, to
 * and from a protobuf-net surrogate. Null converts to null in both directions.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ServerConfigurationAggregate;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ProjectArchivingConfigurationSurrogate
    {
        [ProtoMember(1)]
        public int Period { get; }
      
        /// <summary>
        /// Holds the domain's ArchivingPeriodType under the name PeriodType, and the enum value is
        /// copied as it is.
        /// </summary>
        [ProtoMember(2)]
        public ProjectArchivingPeriodType PeriodType { get; }

        public ProjectArchivingConfigurationSurrogate()
        {
        }

        public ProjectArchivingConfigurationSurrogate(int period, ProjectArchivingPeriodType periodType)
        {
            Period = period;
            PeriodType = periodType;
        }

        public static implicit operator ProjectArchivingConfigurationSurrogate(ProjectArchivingConfiguration config)
        {
            // Neither value is checked here, so a zero or negative Period passes through unchanged
            // in both directions.
            return config != null
                ? new ProjectArchivingConfigurationSurrogate(config.Period, config.ArchivingPeriodType)
                : null;
        }
        public static implicit operator ProjectArchivingConfiguration(ProjectArchivingConfigurationSurrogate config)
        {
            return config != null
                ? new ProjectArchivingConfiguration(config.Period, config.PeriodType)
                : null;
        }
    }
}
