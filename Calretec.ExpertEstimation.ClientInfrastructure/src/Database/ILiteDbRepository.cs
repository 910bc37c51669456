using System.Linq.Expressions;
using LiteDB;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Database
{
    /// <summary>
    /// A record kept in the local LiteDB database: its key and the database version it was
    /// written with.
    /// </summary>
    public interface IVersionable : IIdentifiable
    {
        int Version { get; set; }
    }

    /// <summary>
    /// One step that brings the local database up to Version.
    /// </summary>
    public interface ILiteDbMigration
    {
        int Version { get; }

        void Execute(ILiteDatabase database);
    }

    /// <summary>
    /// Reads and writes versioned records of the local LiteDB database, one collection per type.
    /// </summary>
    public interface ILiteDbRepository
    {
        bool Add<TEntity>(TEntity data) where TEntity : IVersionable;

        bool Delete<TEntity>(Guid id) where TEntity : IVersionable;

        TEntity Get<TEntity>(Guid id) where TEntity : IVersionable;

        TEntity[] GetAll<TEntity>() where TEntity : IVersionable;

        TEntity[] Query<TEntity>(Expression<Func<TEntity, bool>> predicate) where TEntity : IVersionable;

        bool Update<TEntity>(TEntity data) where TEntity : IVersionable;
    }
}
