/*
 * Read-only collection of source items, whose type the constraint limits to IIdentifiable
 * implementations.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    public interface IHaveIdentifiableSourceItems<T> where T : Calretec.ExpertEstimation.Interfaces.IIdentifiable
    {
        IReadOnlyCollection<T> SourceItems { get; }
    }
}
