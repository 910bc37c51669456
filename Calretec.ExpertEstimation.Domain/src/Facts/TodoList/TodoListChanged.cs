namespace Calretec.ExpertEstimation.Domain.Facts.TodoList;

using Domain.Entities.TodoListAggregate;

/// <summary>
///     This fact is raised when some information on a todo list is changed.
/// </summary>
public class TodoListChanged : ProjectRelatedFact
{
    /// <summary>
    ///     Constructor for creating a new <see cref="TodoListChanged" /> fact.
    /// </summary>
    /// <param name="todoList">The todo list</param>
    public TodoListChanged(TodoList todoList) : base(todoList.Id)
    {
        TodoList = todoList;
    }

    /// <summary>
    ///     The todo list
    /// </summary>
    public TodoList TodoList { get; private set; }
}
