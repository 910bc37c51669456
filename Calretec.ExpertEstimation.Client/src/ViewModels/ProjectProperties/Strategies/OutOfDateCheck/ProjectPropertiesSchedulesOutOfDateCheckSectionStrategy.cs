/*
 * Reports the schedules section as out of date when its user defined columns differ between the
 * existing and new models, checking the count first and then looking up each existing column in
 * the new list.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties.Strategies.OutOfDateCheck
{
    public sealed class ProjectPropertiesSchedulesOutOfDateCheckSectionStrategy : ProjectPropertiesOutOfDateCheckSectionStrategyBase<ProjectPropertiesSchedulesClientDataModel>
    {
        public override ProjectPropertiesSection Section => ProjectPropertiesSection.Schedules;

        /// <inheritdoc />
        protected override bool IsSectionOutOfDate(ProjectPropertiesSchedulesClientDataModel existingSectionModel, ProjectPropertiesSchedulesClientDataModel newSectionModel)
        {
            if (existingSectionModel.ScheduleUserDefinedColumns.Count != newSectionModel.ScheduleUserDefinedColumns.Count)
            {
                return true;
            }

            foreach (var existingUdc in existingSectionModel.ScheduleUserDefinedColumns)
            {
                // Matching uses Id, Name, Description and Reference together and ignores order, so
                // reordered but otherwise identical columns count as unchanged; more than one full
                // match makes SingleOrDefault throw.
                var newUdc = newSectionModel.ScheduleUserDefinedColumns
                        .SingleOrDefault(udc => udc.Id == existingUdc.Id
                            && udc.Name == existingUdc.Name
                            && udc.Description == existingUdc.Description
                            && udc.Reference == existingUdc.Reference);
                if (newUdc == null)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
