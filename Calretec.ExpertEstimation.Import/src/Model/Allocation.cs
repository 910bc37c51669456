/*
 * Plain mutable record pairing an activity id and a percentage with a line number and a
 * CodeAllocationType.
 */
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Import.Model
{
    public class Allocation
    {
        public int LineNumber { get; set; }
        public int ActivityId { get; set; }
        public decimal Percent { get; set; }
        public CodeAllocationType Type { get; set; }
    }
}
