using Calretec.ExpertEstimation.ClientInfrastructure.Models.CarbonProfiles;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Extensions
{
    public static class CarbonFactorDataModelExtensions
    {
        /// <summary>
        /// Caption of a factor's column: its name, with its unit in brackets when it has one.
        /// </summary>
        public static string GetHeader(this CarbonFactorDataModel factor)
        {
            return string.IsNullOrWhiteSpace(factor.Unit) ? factor.Name : $"{factor.Name} ({factor.Unit})";
        }
    }
}
