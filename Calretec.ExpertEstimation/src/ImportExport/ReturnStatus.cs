/*
 * Outcome of an import or export; Failed is 0, so it is the default value.
 */
namespace Calretec.ExpertEstimation.ImportExport
{
    public enum ReturnStatus
    {
        Failed,
        Success,
        Cancelled
    }
}
