/*
 * Adds a heading text to a grouping customisation. A fixed subtype describes the overhead cost
 * heading.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Properties;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.Project
{
    public class HeadingModel : GroupingCustomisationModel
    {
        /// <summary>
        /// This is used as ParentId for headings at the top level.
        /// </summary>
        public const int RootId = -1;

        private string _heading;

        public string Heading
        {
            get { return _heading; }
            set
            {
                if (string.Equals(_heading, value))
                {
                    return;
                }

                _heading = value;

                NotifyOfPropertyChange("Heading");
            }
        }
    }

    /// <summary>
    /// The constructor fixes the heading text, a root parent, the id 1000 and the overhead schedule
    /// type, so every instance describes the same heading.
    /// </summary>
    public class OverheadCostHeadingModel : HeadingModel
    {
        public const int HeaderId = 1000;

        public OverheadCostHeadingModel() : base()
        {
            Heading = Properties.Resources.OverheadCosts;
            ParentId = RootId;
            Id = HeaderId;
            ScheduleCustomisationType = CostScheduleType.OverheadCostSchedule;
        }
    }
}
