/*
 * Names the DBF files an import reads, so each can be resolved to a file name.
 */
namespace Calretec.ExpertEstimation.Import.Model
{
    public enum DbfFile
    {
        Bases,
        Resources,
        ScheduleItems,
        Activities,
        CostCoding,
        Comparison
    }
}
