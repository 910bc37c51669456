using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.CalculatedEntities
{
    /// <summary>
    /// A define (or built-in variable, or line reference) a formula read while it was calculated,
    /// with the value it had.
    /// </summary>
    public class ReferencedDefine : IReferenceDefine
    {
        public DefinedValueType Scope { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Reference { get; set; }

        public decimal Value { get; set; }
    }
}
