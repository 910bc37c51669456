/*
 * Lets an implementer record, through a settable flag, whether a page break comes before it.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Interfaces
{
    public interface ISupportPageBreaks
    {
        bool HasPreceedingPageBreak { get; set; }
    }
}
