namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    /// <summary>
    /// Belongs to a lock scope (the screen that holds its locks).
    /// </summary>
    public interface IHaveLockScopeBase
    {
        Guid LockScope { get; }
    }

    /// <summary>
    /// Belongs to a lock scope that its owner can move it to.
    /// </summary>
    public interface IHaveLockScope : IHaveLockScopeBase
    {
        void SetLockScope(Guid lockScope);
    }

    /// <summary>
    /// Belongs to the scope of a parent screen as well as its own.
    /// </summary>
    public interface IHaveAParentLockScope
    {
        Guid ParentLockScope { get; }

        void SetParentLockScope(Guid parentLockScope);
    }

    /// <summary>
    /// The project open in this client and the client's registration with the server.
    /// </summary>
    public interface ICurrentProject
    {
        Guid? Id { get; set; }
        int? ClientId { get; set; }
        string ClientToken { get; set; }
        bool IsOpenedReadOnly { get; set; }
    }
}
