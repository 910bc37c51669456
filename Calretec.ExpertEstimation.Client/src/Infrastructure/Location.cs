/*
 * Returns the file-system path of the assembly that calls Current, built from its obsolete
 * CodeBase URI with warning CS0618 suppressed.
 */
using System.Reflection;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    public class Location : ILocation
    {
        public string Current()
        {
#pragma warning disable CS0618
            return Assembly.GetCallingAssembly().CodeBase.ToPath();
#pragma warning restore CS0618
        }
    }
}
