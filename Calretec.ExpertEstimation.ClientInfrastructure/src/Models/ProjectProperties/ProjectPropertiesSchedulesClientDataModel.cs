/*
 * The project-properties section holding the schedule user-defined columns. Section always reports
 * Schedules. The list is stored by reference, not copied.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties
{
    public class ProjectPropertiesSchedulesClientDataModel : IProjectPropertiesClientDataModel
    {
        public ProjectPropertiesSchedulesClientDataModel(
            List<ProjectPropertiesScheduleUserColumnClientDataModel> scheduleUserDefinedColumns)
        {
            ScheduleUserDefinedColumns = scheduleUserDefinedColumns;
        }

        public List<ProjectPropertiesScheduleUserColumnClientDataModel> ScheduleUserDefinedColumns { get; set; }

        public ProjectPropertiesSection Section => ProjectPropertiesSection.Schedules;
    }
}
