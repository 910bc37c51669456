/*
 * A read-only to-do entry. The entry date is always present, while the required-by and completion
 * dates are nullable, so either can be missing.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ITodoListItem : IEntity, IIdentifiable, IGetPersisted
    {
        DateTime DateEntered { get; }
        string Description { get; }
        string EnteredBy { get; }
        DateTime? RequiredByDate { get; }
        DateTime? CompletionDate { get; }
        string Responsibility { get; }
        int Priority { get; }
        string Comment { get; }
    }
}
