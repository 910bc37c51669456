namespace Calretec.ExpertEstimation.Domain.Facts.TodoList;

using System;

/// <summary>
///     This fact is raised when the todo list has recalculated values.
/// </summary>
public class TodoListEvaluated : ProjectRelatedFact
{
    /// <summary>
    ///     Constructor for creating a new <see cref="TodoListEvaluated" /> fact.
    /// </summary>
    /// <param name="projectId">Id of the project that will this fact will be raised in</param>
    public TodoListEvaluated(Guid projectId) : base(projectId)
    {
    }
}
