using Storage.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Storage.AutosaveStorage;

/// <summary>
/// A repository over one LiteDB collection, reached through the storage data context.
/// </summary>
public class LiteDbRepository<T> : ILiteDbRepository<T>
{
    private readonly IDataContext<T> _context;

    public LiteDbRepository(IDataContext<T> context)
    {
        _context = context ?? throw new ArgumentNullException(nameof(context));
    }

    public void Add(T data) => _context.Add(data);

    public void AddMany(IEnumerable<T> items) => _context.AddMany(items);

    public T Get(Guid id) => _context.Get(id);

    public T[] GetAll() => _context.GetAll();

    public T[] GetMany(Guid[] ids) => _context.GetMany(ids);

    /// <summary>
    /// Marks the record removed; it stays in the collection.
    /// </summary>
    public void Remove(Guid id) => _context.Remove(id);

    public void Update(Guid id, T data) => _context.Update(id, data);

    public void Delete(Guid id) => _context.Delete(id);
}
