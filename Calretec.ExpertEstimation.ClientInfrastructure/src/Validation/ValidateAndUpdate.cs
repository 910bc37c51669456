using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Validation
{
    /// <summary>
    /// Runs an update strategy's change only when the items it changes pass their validation
    /// rules (data annotations); otherwise the reasons are shown and nothing is changed.
    /// </summary>
    public static class ValidateAndUpdate
    {
        public static void Execute<T>(IEnumerable<T> items, Action update)
        {
            var failures = (items ?? Enumerable.Empty<T>())
                .Where(item => item != null)
                .Select(item => item.ValidateAndRetrieveResults())
                .Where(result => !result.IsValid)
                .SelectMany(result => result.Results)
                .ToArray();

            if (failures.Any())
            {
                Alert.OfError("Update Item", failures);
                return;
            }

            update();
        }
    }
}
