/*
 * Client-side copy of a project currency: its code, its name and the two conversion rates between
 * it and the base currency. It is built from a ProjectCurrencyDto and turned back into one by
 * ToDto.
 */
using Calretec.ExpertEstimation.Dtos.Projects;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Currencies;

public class ProjectCurrencyDataModel
{
    public ProjectCurrencyDataModel(ProjectCurrencyDto dto)
    {
        CurrencyCode = dto.CurrencyCode;
        CurrencyName = dto.CurrencyName;
        BaseCurrencyToCurrency = dto.BaseCurrencyToCurrency;
        CurrencyToBaseCurrency = dto.CurrencyToBaseCurrency;
    }

    public string CurrencyCode { get; set; }
    
    public string CurrencyName { get; set; }
    
    public decimal BaseCurrencyToCurrency { get; set; }
    
    public decimal CurrencyToBaseCurrency { get; set; }
    
    /// <summary>
    /// Sets both rates together. Neither rate is derived from the other, so a caller must pass a
    /// matching pair, e.g. 1.25 and 0.8.
    /// </summary>
    public void SetRates(decimal newBaseToCurrency, decimal newCurrencyToBase)
    {
        BaseCurrencyToCurrency = newBaseToCurrency;
        CurrencyToBaseCurrency = newCurrencyToBase;
    }
    
    /// <summary>
    /// Builds a new DTO from the current four values, including any rates changed since
    /// construction.
    /// </summary>
    public ProjectCurrencyDto ToDto()
    {
        return new ProjectCurrencyDto
        {
            CurrencyCode = CurrencyCode,
            CurrencyName = CurrencyName,
            BaseCurrencyToCurrency = BaseCurrencyToCurrency,
            CurrencyToBaseCurrency = CurrencyToBaseCurrency
        };
    }

    /// <summary>
    /// Copies only the two rates from the DTO, and code and name keep their current values.
    /// </summary>
    public void UpdateFromDto(ProjectCurrencyDto updatedCurrencyCode)
    {
        BaseCurrencyToCurrency = updatedCurrencyCode.BaseCurrencyToCurrency;
        CurrencyToBaseCurrency = updatedCurrencyCode.CurrencyToBaseCurrency;
    }
}
