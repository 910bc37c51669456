/*
 * Read-only attributes sequence; out T lets IHaveAttributes<Derived> be used as
 * IHaveAttributes<Base>.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    public interface IHaveAttributes<out T>
    {
        IEnumerable<T> Attributes { get; }
    }
}
