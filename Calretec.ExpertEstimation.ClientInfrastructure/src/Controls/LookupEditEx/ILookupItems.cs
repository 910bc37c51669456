namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls.LookupEditEx
{
    /// <summary>A code offered by a code lookup: stored by Id, shown by Name.</summary>
    public interface ICodeLookupItem
    {
        Guid Id { get; }
        string Name { get; }
    }

    /// <summary>A project offered by a project lookup: stored by Id, shown by Name.</summary>
    public interface IProjectLookupItem
    {
        Guid Id { get; }
        string Name { get; }
    }

    /// <summary>A resource offered by a resource lookup: stored by Id, shown by Name.</summary>
    public interface IResourceLookupItem
    {
        Guid Id { get; }
        string Name { get; }
    }
}
