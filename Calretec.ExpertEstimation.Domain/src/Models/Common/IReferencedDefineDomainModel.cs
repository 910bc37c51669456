/*
 * A named, described define with a reference, a decimal value and a DefinedValueType scope, all of
 * them settable.
 */
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Models.Common
{
    public interface IReferencedDefineDomainModel
    {
        DefinedValueType Scope { get; set; }

        string Name { get; set; }

        string Description { get; set; }

        string Reference { get; set; }

        decimal Value { get; set; }
    }
}
