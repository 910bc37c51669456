/*
 * Holds how long before projects are archived, as a period in days or months, and converts it to
 * days. Update is the checked path: it validates the period against the chosen unit and reports
 * whether anything changed. The JSON constructor stores its values without these checks.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ServerConfigurationAggregate
{
    [ProtoContract(Surrogate = typeof(ProjectArchivingConfigurationSurrogate))]
    public class ProjectArchivingConfiguration : IGetPersisted
    {
        private const int DefaultPeriod = 90;
        private const int AverageDaysInMonth = 30;

        public ProjectArchivingConfiguration()
        {
            // Period starts at 0, so the default 90 counts as a change and is stored, leaving a
            // new instance at 90 days.
            Update(DefaultPeriod, ProjectArchivingPeriodType.Days);
        }

        public ProjectArchivingConfiguration(ProjectArchivingConfiguration options)
        {
            Update(options.Period, options.ArchivingPeriodType);
        }

        [JsonConstructor]
        public ProjectArchivingConfiguration(int period, ProjectArchivingPeriodType archivingPeriodType)
        {
            Period = period;
            ArchivingPeriodType = archivingPeriodType;
        }

        /// <summary>
        /// Months count as 30 days each, e.g. 3 months gives 90; any other unit returns Period
        /// unchanged.
        /// </summary>
        public int PeriodInDays =>
            ArchivingPeriodType != ProjectArchivingPeriodType.Months
                ? Period
                : Period * AverageDaysInMonth;

        public int Period { get; private set; }

        public ProjectArchivingPeriodType ArchivingPeriodType { get; private set; }

        public bool Update(int archivePeriod, ProjectArchivingPeriodType archivingPeriodType)
        {
            // The unit is set before the period so the range check uses the new unit. Switching
            // from Days 200 to Months 6 checks 6 against the 12-month limit, not the 365-day one.
            var typeChanged = SetArchivePeriodType(archivingPeriodType);
            var periodChanged = SetArchivePeriod(archivePeriod);

            return typeChanged || periodChanged;
        }

        private bool SetArchivePeriodType(ProjectArchivingPeriodType periodType)
        {
            if (ArchivingPeriodType == periodType)
            {
                return false;
            }

            ArchivingPeriodType = periodType;

            return true;
        }

        private bool SetArchivePeriod(int period)
        {
            if (ValidateArchivePeriod(period))
            {
                Period = period;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Zero or negative throws, as does more than 12 for months or more than 365 for days. A
        /// valid value equal to the current Period returns false, so Update reports no change.
        /// </summary>
        private bool ValidateArchivePeriod(int newPeriod)
        {
            if (newPeriod <= 0)
            {
                throw new ArgumentException("Project archiving period must be greater than 1.");
            }

            if (ArchivingPeriodType == ProjectArchivingPeriodType.Months && newPeriod > 12)
            {
                throw new ArgumentException("Project archiving period must be less than or equal to 12 months.");
            }

            if (ArchivingPeriodType == ProjectArchivingPeriodType.Days && newPeriod > 365)
            {
                throw new ArgumentException("Project archiving period must be less than or equal to 365 days.");
            }

            if (Period == newPeriod)
            {
                return false;
            }

            return true;
        }
    }
}
