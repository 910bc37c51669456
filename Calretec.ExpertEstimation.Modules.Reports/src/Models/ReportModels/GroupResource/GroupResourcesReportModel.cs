/*
 * Top-level group-resources report holding the resources plus the user-defined columns, units and
 * carbon factors chosen for display. The three selection lists default to empty arrays, so they
 * are not null unless a caller sets them so; GroupResources has no default.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource
{
    public class GroupResourcesReportModel : ExpertEstimationReportModel
    {
        public IReadOnlyCollection<GroupResourceReportModel> GroupResources { get; set; }

        public IReadOnlyCollection<string> UserDefinedColumnValues { get; set; } = Array.Empty<string>();

        public IReadOnlyCollection<string> SelectedUnits { get; set; } = Array.Empty<string>();

        public IReadOnlyCollection<ItemSelectionModel> DisplayedCarbonFactors { get; set; } = Array.Empty<ItemSelectionModel>();
    }
}
