/*
 * Describes one currency column: its field name, its header text and whether it holds a
 * base-currency value.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.CurrencyAnalysis
{
    public class CurrencyColumnInformation
    {
        public CurrencyColumnInformation(string fieldName, string columnHeader, bool isBaseCurrencyValue)
        {
            FieldName = fieldName;
            ColumnHeader = columnHeader;
            IsBaseCurrencyValue = isBaseCurrencyValue;
        }

        public string FieldName { get; set; }

        public string ColumnHeader { get; set; }

        public bool IsBaseCurrencyValue { get; set; }
    }
}
