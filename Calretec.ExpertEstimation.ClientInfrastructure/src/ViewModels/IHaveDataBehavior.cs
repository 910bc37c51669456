/*
 * Exposes the object's IDataBehavior, the edit and lock contract, as read-only.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    public interface IHaveDataBehavior
    {
        IDataBehavior DataBehavior { get; }
    }
}
