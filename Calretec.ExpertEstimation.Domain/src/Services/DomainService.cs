
namespace Calretec.ExpertEstimation.Domain.Services
{
    /// <summary>
    /// Functionality is offered via the domain of the application(many domains may exist)
    /// </summary>
    public abstract class DomainService
    {

    }
}
