/*
 * Builds a CurrencyLookupTable from an imported Currencies model, or brings in a single currency
 * given only its code.
 */
using Calretec.ExpertEstimation.Domain.Entities.CurrencyAggregate;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public interface ICurrencyTableImportExportDomainService
    {
        CurrencyLookupTable Import(Currencies importModel);

        void ImportCode(string currencyCode);
    }
}
