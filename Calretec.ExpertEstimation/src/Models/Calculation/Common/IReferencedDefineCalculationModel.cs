/*
 * A referenced define with its scope, name, description, reference and decimal value, all
 * settable.
 */
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Models.Calculation.Common
{
    public interface IReferencedDefineCalculationModel
    {
        DefinedValueType Scope { get; set; }

        string Name { get; set; }

        string Description { get; set; }

        string Reference { get; set; }

        decimal Value { get; set; }
    }
}
