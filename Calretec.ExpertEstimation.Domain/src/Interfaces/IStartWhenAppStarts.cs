/*
 * Contract for components that are started when the application starts, in the order given by
 * Order.
 */
namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface IStartWhenAppStarts
    {
        StartOrder Order { get; }
        void Start();
    }
}
