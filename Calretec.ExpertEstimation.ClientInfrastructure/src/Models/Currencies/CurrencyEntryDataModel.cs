/*
 * Holds one currency entry's country name, currency name and currency code. The constructor copies
 * them from a CurrencyEntryDto through UpdateFrom, and later UpdateFrom calls overwrite them
 * again.
 */
using Calretec.ExpertEstimation.Dtos.Currencies.Query;
using Calretec.ExpertEstimation.Interfaces;
using System.Runtime;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Currencies;

public class CurrencyEntryDataModel : IAmProviderManagedItem
{
    public CurrencyEntryDataModel(CurrencyEntryDto dto)
    {
        UpdateFrom(dto);
    }
    
    public virtual string CountryName { get; set; }
    
    public virtual string CurrencyName { get; set; }
    
    public virtual string CurrencyCode { get; set; }

    /// <summary>
    /// Overwrites all three fields, and dto must not be null because its members are read without a
    /// check.
    /// </summary>
    public virtual void UpdateFrom(CurrencyEntryDto dto)
    {
        CountryName = dto.CountryName;
        CurrencyName = dto.CurrencyName;
        CurrencyCode = dto.CurrencyCode;
    }

    /// <summary>
    /// Returns only the code, so any text display of the entry shows the code alone.
    /// </summary>
    public override string ToString()
    {
        return CurrencyCode;
    }
}
