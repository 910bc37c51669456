/*
 * Stores IVersionable entities in a LiteDB file, one collection per entity type, keyed by Id. Each
 * operation opens a new database from the connection string, works on the typed collection, and
 * disposes of the database; write operations commit before disposing. The constructor registers a
 * Color mapping and runs pending migrations first. It then caches the resulting database version,
 * which Add stamps onto each entity it stores.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Media;
using LiteDB;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Database
{
    public sealed class LiteDbRepository : ILiteDbRepository
    {
        private readonly string _connectionString;
        private readonly int _dbVersion;
        /// <summary>
        /// This single mapper is passed to every database that OpenDatabase creates, so type
        /// registrations apply to all reads and writes.
        /// </summary>
        private readonly global::LiteDB.BsonMapper _mappedTypes = new global::LiteDB.BsonMapper();

        public LiteDbRepository(string connectionString, ILiteDbMigration[] migrations)
        {
            _connectionString = connectionString;
            // Stores a Color as its string form, such as "#FF0000FF", and parses that string back
            // through ColorConverter. The registration has to happen before OpenDatabase is
            // called.
            _mappedTypes.RegisterType<Color>(
                colour => colour.ToString(),
                bson => (Color)ColorConverter.ConvertFromString(bson.AsString));

            // Migrate database against certain versions
            using (var database = OpenDatabase())
            {
                Migrate(database, migrations);
                // The version is read after migrating, so it is the highest migration version
                // applied, or the existing version if no migration was newer.
                _dbVersion = database.UserVersion;
            }
        }

        public bool Add<TEntity>(TEntity data)
            where TEntity : IVersionable =>
            WriteCollection<TEntity>(
                collection =>
                {
                    // Add is an upsert. It stamps the version, updates the entity when its Id
                    // exists, and otherwise inserts it under that Id and returns true.
                    data.Version = _dbVersion;
                    if (collection.Exists(item => item.Id == data.Id))
                    {
                        return collection.Update(data);
                    }

                    collection.Insert(data.Id, data);
                    return true;
                });

        /// <summary>
        /// Returns LiteDB's result, which is false when no document has that id.
        /// </summary>
        public bool Delete<TEntity>(Guid id)
            where TEntity : IVersionable =>
            WriteCollection<TEntity>(collection => collection.Delete(id));

        /// <summary>
        /// FindOne yields the default value when no item has this id.
        /// </summary>
        public TEntity Get<TEntity>(Guid id)
            where TEntity : IVersionable =>
            ReadCollection<TEntity>(collection => collection.FindOne(item => item.Id == id));

        public TEntity[] GetAll<TEntity>()
            where TEntity : IVersionable =>
            ReadCollection<TEntity>(collection => collection.Query().ToArray());

        public TEntity[] Query<TEntity>(Expression<System.Func<TEntity, bool>> predicate)
            where TEntity : IVersionable =>
            ReadCollection<TEntity>(collection => collection.Query().Where(predicate).ToArray());

        /// <summary>
        /// Unlike Add, this leaves data.Version as it is. LiteDB returns false when no document
        /// with that Id exists.
        /// </summary>
        public bool Update<TEntity>(TEntity data)
            where TEntity : IVersionable =>
            WriteCollection<TEntity>(collection => collection.Update(data));

        private static void Migrate(ILiteDatabase database, ILiteDbMigration[] migrations)
        {
            if (database == null)
                throw new ArgumentNullException(nameof(database));

            if (migrations.IsNullOrEmpty())
                return;

            // With UserVersion 2 and migration versions {3, 1, 4}, this runs 3 and then 4, in
            // ascending order.
            var migrationsToExecute =
                migrations
                    .OrderBy(migration => migration.Version)
                    .Where(migration => migration.Version > database.UserVersion)
                    .ToArray();
            if (migrationsToExecute.Length == 0)
                return;

            foreach (var migration in migrationsToExecute)
            {
                migration.Execute(database);
                // UserVersion advances after each migration, so it ends at the highest version
                // that ran.
                database.UserVersion = migration.Version;
            }

            // The commit happens once, after every pending migration has run.
            database.Commit();
        }

        /// <summary>
        /// Each call creates a new database instance, so no connection is held between operations.
        /// </summary>
        private ILiteDatabase OpenDatabase() => new LiteDatabase(_connectionString, _mappedTypes);

        /// <summary>
        /// A 'read-only' operation that automatically disposes of the <see cref="ILiteDatabase"/> when disposed.
        /// </summary>
        /// <typeparam name="TEntity">The type of <see cref="IVersionable"/> data being operated on.</typeparam>
        /// <param name="operation">The operation to carry out on a <see cref="ILiteCollection{TEntity}"/></param>
        /// <returns>An <see cref="IVersionable"/>.</returns>
        private TEntity ReadCollection<TEntity>(Func<ILiteCollection<TEntity>, TEntity> operation)
            where TEntity : IVersionable
        {
            using (var database = OpenDatabase())
            {
                var collection = database.GetCollection<TEntity>();
                return operation(collection);
            }
        }

        /// <summary>
        /// This overload serves GetAll and Query, which return arrays rather than a single entity.
        /// </summary>
        private TEntity[] ReadCollection<TEntity>(Func<ILiteCollection<TEntity>, TEntity[]> operation)
            where TEntity : IVersionable
        {
            using (var database = OpenDatabase())
            {
                var collection = database.GetCollection<TEntity>();
                return operation(collection);
            }
        }

        /// <summary>
        /// An operation that automatically disposes of the <see cref="ILiteDatabase"/> when disposed.
        /// </summary>
        /// <typeparam name="TEntity">The type of <see cref="IVersionable"/> data being operated on.</typeparam>
        /// <param name="operation">The operation to carry out on a <see cref="ILiteCollection{TEntity}"/></param>
        /// <returns>true or false based on the results of the action.</returns>
        private bool WriteCollection<TEntity>(Func<ILiteCollection<TEntity>, bool> operation)
            where TEntity : IVersionable
        {
            using (var database = OpenDatabase())
            {
                var collection = database.GetCollection<TEntity>();
                var result = operation(collection);

                // The commit follows the operation and precedes disposal, so the change is saved
                // before the database closes.
                database.Commit();
                return result;
            }
        }
    }
}
