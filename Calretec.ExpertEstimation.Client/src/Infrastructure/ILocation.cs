/*
 * Contract with a single method that returns the current location as a string.
 */
#nullable enable

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    public interface ILocation
    {
        string Current();
    }
}
