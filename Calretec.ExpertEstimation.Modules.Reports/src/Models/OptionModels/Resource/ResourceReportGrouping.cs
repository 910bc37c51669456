/*
 * Lists the ways a resource report can be grouped. Description attributes supply display text, and
 * None has no description.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Resource
{
    public enum ResourceReportGrouping
    {
        None,
        [Description("Resource Type")]
        Type,
        [Description("Resource Type, then Category")]
        TypeCategory,
        [Description("Subcontractor/Supplier")]
        Supplier,
    }
}
