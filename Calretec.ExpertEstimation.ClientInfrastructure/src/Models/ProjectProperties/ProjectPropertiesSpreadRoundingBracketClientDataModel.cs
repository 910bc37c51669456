/*
 * One rounding bracket holding an integer limit, a decimal-place count and a rate-only flag. The
 * flag is get-only and fixed at construction, while the limit and the places can be changed.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties
{
    public class ProjectPropertiesSpreadRoundingBracketClientDataModel
    {
        public ProjectPropertiesSpreadRoundingBracketClientDataModel(int valueUpTo, int roundToDecimalPlaces, bool isRateOnly)
        {
            ValueUpTo = valueUpTo;
            RoundToDecimalPlaces = roundToDecimalPlaces;
            IsRateOnly = isRateOnly;
        }

        public int ValueUpTo { get; set; }

        public int RoundToDecimalPlaces { get; set; }

        public bool IsRateOnly { get; }
    }
}
