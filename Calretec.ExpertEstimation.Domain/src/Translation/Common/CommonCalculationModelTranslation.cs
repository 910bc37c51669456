using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Models.Calculation.Common;

namespace Calretec.ExpertEstimation.Domain.Translation.Common;

/// <summary>
/// Maps values shared by several calculators into their calculation models.
/// </summary>
public static class CommonCalculationModelTranslation
{
    /// <summary>
    /// A calculator only needs the code and the rate that converts the currency into the base
    /// currency.
    /// </summary>
    public static ProjectCurrencyCalculationModel ToCalculationModel(this ProjectCurrencyDto currency) =>
        new ProjectCurrencyCalculationModel(currency.CurrencyCode, currency.CurrencyToBaseCurrency);

    /// <summary>
    /// A define a formula read, with the value it had, for the calculators.
    /// </summary>
    public static IReferencedDefineCalculationModel ToCalculationModel(this Domain.Models.Common.IReferencedDefineDomainModel define) =>
        new ReferencedDefineCalculationModel(define.Scope, define.Name, define.Description, define.Reference, define.Value);

    public static Domain.Models.Common.IReferencedDefineDomainModel ToDomainModel(this IReferencedDefineCalculationModel define) =>
        new Domain.Models.Common.ReferencedDefineDomainModel(define.Scope, define.Name, define.Description, define.Reference, define.Value);

    public static Domain.Models.Common.IReferencedDefineDomainModel ToDomainModel(this Calculations.CalculatedEntities.ReferencedDefine define) =>
        new Domain.Models.Common.ReferencedDefineDomainModel(define.Scope, define.Name, define.Description, define.Reference, define.Value);

    /// <summary>
    /// The stored form of a referenced define, as kept in calculation results.
    /// </summary>
    public static Calculations.CalculatedEntities.ReferencedDefine ToEntity(this Domain.Models.Common.IReferencedDefineDomainModel define) =>
        new Calculations.CalculatedEntities.ReferencedDefine
        {
            Scope = define.Scope,
            Name = define.Name,
            Description = define.Description,
            Reference = define.Reference,
            Value = define.Value
        };
}
