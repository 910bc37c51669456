/*
 * Collects the spread group names used by a project's schedule items into a spread group list,
 * with one group per distinct non-blank name and each name trimmed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class SpreadGroupListMapper : ISpreadGroupListMapper
    {
        public SpreadGroupListExportModel Map(IVOProject voProject)
        {
            return new SpreadGroupListExportModel
            {
                Groups = CreateSpreadGroups(voProject.ScheduleItems)
            };
        }

        private ICollection<SpreadGroupExportModel> CreateSpreadGroups(Collection<VOScheduleItem> scheduleItems)
        {
            // Items with a null, empty or whitespace SpreadGrp belong to no group and are skipped.
            return scheduleItems.Where(si => !string.IsNullOrWhiteSpace(si.SpreadGrp)).Select(csi => csi.SpreadGrp).Distinct().Select(sg => new SpreadGroupExportModel { Name = sg.Trim() }).ToList();
        }
    }
}
