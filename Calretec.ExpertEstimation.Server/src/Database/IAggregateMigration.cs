/*
 * Contract for a migration step for type T that takes its source as a Json.NET JObject.
 */
using Newtonsoft.Json.Linq;

namespace Calretec.ExpertEstimation.Server.Database
{
    public interface IAggregateMigration<T>
    {
        void Migrate(JObject source);
    }
}
