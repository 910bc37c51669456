/*
 * Contract for one import stage that takes the project and a shared ImportResult, with Order
 * giving its rank.
 */
using Calretec.ExpertEstimation.Import.Model;

namespace Calretec.ExpertEstimation.Import.Handlers
{
    public interface IHandler
    {
        int Order { get; }
        void Handle(IVOProject voproject, ImportResult result);
    }
}
