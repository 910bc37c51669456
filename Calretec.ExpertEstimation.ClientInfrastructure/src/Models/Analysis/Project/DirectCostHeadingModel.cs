/*
 * Heading for the direct-cost schedule: its constructor sets the heading text from resources, Id
 * to HeaderId 0, ParentId to -1 and the schedule type to DirectCostSchedule.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Properties;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.Project
{
    public class DirectCostHeadingModel : HeadingModel
    {
        public const int HeaderId = 0;

        public DirectCostHeadingModel()
        {
            Heading = Properties.Resources.DirectCosts;
            ParentId = -1;
            Id = HeaderId;
            ScheduleCustomisationType = CostScheduleType.DirectCostSchedule;
        }
    }
}
