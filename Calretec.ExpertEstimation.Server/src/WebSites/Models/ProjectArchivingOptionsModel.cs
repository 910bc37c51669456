using Calretec.ExpertEstimation.Domain.Entities.ServerConfigurationAggregate;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Server.WebSites.Models
{
    /// <summary>
    /// Project archiving options model useful for handling the archive
    /// options that a user has selected.
    /// </summary>
    public class ProjectArchivingOptionsModel
    {
        /// <summary>
        /// These defaults apply only to the parameterless constructor, e.g. a new model shows
        /// "Days" and 90.
        /// </summary>
        private const ProjectArchivingPeriodType DefaultPeriodType = ProjectArchivingPeriodType.Days;
        private const int DefaultPeriod = 90;

        /// <summary>
        /// Array of available archiving period types.
        /// </summary>
        public string[] ArchivingPeriodTypes
        {
            get
            {
                // This lists every enum member name, in declared value order. SelectedPeriodType
                // is expected to be one of these strings.
                return Enum.GetValues(typeof(ProjectArchivingPeriodType))
                    .OfType<ProjectArchivingPeriodType>()
                    .Select(en => en.ToString())
                    .ToArray();
            }
        }

        /// <summary>
        /// Selected period type.
        /// </summary>
        public string SelectedPeriodType { get; set; } = DefaultPeriodType.ToString();

        /// <summary>
        /// Selected period.
        /// </summary>
        public int Period { get; set; } = DefaultPeriod;

        /// <summary>
        /// Initialise an empty ProjectArchivingOptionsModel
        /// </summary>
        public ProjectArchivingOptionsModel()
        {
        }

        /// <summary>
        /// Initialise a ProjectArchivingOptionsModel from the values stored on the server
        /// </summary>
        /// <param name="configuration">Server configuration that holds the server's project archiving options</param>
        public ProjectArchivingOptionsModel(ProjectArchivingConfiguration configuration)
        {
            // Stored settings replace the 90-day defaults completely; nothing is merged.
            SelectedPeriodType = configuration.ArchivingPeriodType.ToString();
            Period = configuration.Period;
        }
    }
}
