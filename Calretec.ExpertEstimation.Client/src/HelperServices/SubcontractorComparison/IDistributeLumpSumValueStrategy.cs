/*
 * One distribution method, named by DistributeMethod, which spreads a lump sum according to a
 * context.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.Client.HelperServices.SubcontractorComparison
{
    public interface IDistributeLumpSumValueStrategy
    {
        void Distribute(IDistributeLumpSumValueContext context);
        DistributeLumpSumMethods DistributeMethod { get; }
    }
}
