/*
 * Mutable record of a named define: its scope, description, the reference text that points to it,
 * and a decimal value. Every property can be reassigned after construction.
 */
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Models.Calculation.Common
{
    public class ReferencedDefineCalculationModel : IReferencedDefineCalculationModel
    {
        public ReferencedDefineCalculationModel(
            DefinedValueType scope,
            string name,
            string description,
            string reference)
        {
            Scope = scope;
            Name = name;
            Description = description;
            Reference = reference;
        }

        /// <summary>
        /// Use this overload when the value is known. The four-argument overload leaves Value at 0.
        /// </summary>
        public ReferencedDefineCalculationModel(
            DefinedValueType scope,
            string name,
            string description,
            string reference,
            decimal value) : this(scope, name, description, reference)
        {
            Value = value;
        }

        public DefinedValueType Scope { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Reference { get; set; }
        public decimal Value { get; set; }
    }
}
