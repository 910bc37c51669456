/*
 * Implements ISession in memory, with documents kept in lists grouped by a Type key and a fixed
 * Information table seeded by the constructor. Writes file a document under its runtime type,
 * while reads look it up by the type they are given, and results pass through Clone. Transactions
 * do nothing: BeginTransaction returns an empty disposable and CommitTransaction is blank, so each
 * write takes effect at once. Persist runs inserts, then updates, then deletes, and every result
 * carries 0L as its second value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Infrastructure
{
  public class InMemorySession : ISession
  {
    /// <summary>
    /// One list per type key; lookups scan the list for a matching Id.
    /// </summary>
    private readonly Dictionary<Type, List<IIdentifiable>> _objects = new Dictionary<Type, List<IIdentifiable>>();
    private readonly Dictionary<string, object> _informationTable = new Dictionary<string, object>();

    /// <summary>
    /// Seeds the three Information values that LoadColumnValue can return; DateCreated is the UTC
    /// time when this session was built.
    /// </summary>
    public InMemorySession()
    {
      var serverVersion = CommonConstants.CurrentVersion;
      _informationTable.Add("ServerVersion", serverVersion);
      _informationTable.Add("DateCreated", DateTime.UtcNow);
      _informationTable.Add("SchemaVersion", "2");
    }

    public bool Exists(Type type, Guid id)
    {
      // Matches on the calvetro type key only; a document stored under a derived type is not found
      // through its base type.
      return _objects.ContainsKey(type) && _objects[type].Any(o => o.Id == id);
    }

    public bool Exists<T>(Guid id)
    {
      return Exists(typeof(T), id);
    }

    public object Load(Guid id, Type type)
    {
      // An unknown type gives null instead of throwing.
      if (_objects.TryGetValue(type, out var documents))
      {
        return documents.FirstOrDefault(o => o.Id == id).Clone();
      }

      return null;
    }

    public object[] LoadMany(Guid[] ids, Type type)
    {
      if (_objects.TryGetValue(type, out var documents))
      {
        // Results follow storage order, not the order of ids, and ids that are not stored are
        // skipped. An unknown type gives null, which LoadMany<T> passes on through its
        // null-conditional call.
        return documents.Where(o => ids.Contains(o.Id)).Select(o => o.Clone()).ToArray();
      }

      return null;
    }

    public T Load<T>(Guid id)
      where T : class
    {
      return (T)Load(id, typeof(T));
    }

    public T LoadColumnValue<T>(string tableName, string columnName)
    {
      // Only the Information table is known, and the cast must match the stored boxed type. For
      // example, LoadColumnValue<string>("Information", "DateCreated") throws InvalidCastException
      // because that value is a DateTime.
      if (tableName == "Information" && _informationTable.TryGetValue(columnName, out var value))
      {
        return (T)value;
      }
      throw new InvalidOperationException($"No Data for {tableName} and {columnName} was found");
    }

    public T[] LoadMany<T>(Guid[] ids)
      where T : class
    {
      return LoadMany(ids, typeof(T))?.Cast<T>().ToArray();
    }

    public T[] LoadAll<T>()
      where T : IIdentifiable
    {
      if (_objects.TryGetValue(typeof(T), out var documents))
      {
        // An unknown type gives an empty array here, not the null that LoadMany returns.
        return documents.OfType<T>().Select(o => o.Clone()).ToArray();
      }

      return Array.Empty<T>();
    }

    public Guid[] GetIds<T>()
    {
      return _objects.TryGetValue(typeof(T), out var documents) ? documents.Select(i => i.Id).ToArray() : Array.Empty<Guid>();
    }

    public Guid[] GetIds(Type type)
    {
      return _objects.TryGetValue(type, out var documents) ? documents.Select(i => i.Id).ToArray() : Array.Empty<Guid>();
    }

    public IDisposable BeginTransaction()
    {
      return new EmptyTransaction();
    }

    public void CommitTransaction()
    {
    }

    public IEsentOperationResult Add<T>(T document)
      where T : IIdentifiable
    {
      // Keys by document.GetType(), not T, so a document added through a base-typed variable is
      // found only by its concrete type. Duplicate Ids are not checked.
      if (!_objects.TryGetValue(document.GetType(), out var documents))
      {
        documents = new List<IIdentifiable>();
        _objects.Add(document.GetType(), documents);
      }

      documents.Add(document);
      return new EsentOperationResult(true, 0L);
    }

    private IEsentOperationResult BulkAdd<T>(T[] documents)
      where T : IIdentifiable
    {
      // An empty batch has nothing to do: Persist goes on to its updates and deletes.
      if (documents.None())
      {
        return new EsentOperationResult(true, 0L);
      }

      foreach (var document in documents)
      {
        Add(document);
      }

      return new EsentOperationResult(true, 0L);
    }

    public IEsentOperationResult Update<T>(T document)
      where T : IIdentifiable
    {
      if (!_objects.TryGetValue(document.GetType(), out var documents))
      {
        documents = new List<IIdentifiable>();
        _objects.Add(document.GetType(), documents);
      }

      // Removing and re-adding moves the updated document to the end of its list. For example,
      // updating B in [A, B, C] leaves [A, C, B], and LoadMany then returns it last.
      var removedObject = documents.FirstOrDefault(o => o.Id == document.Id);
      if (removedObject != null)
      {
        documents.Remove(removedObject);
        documents.Add(document);
        return new EsentOperationResult(true, 0L);
      }
      else
      {
        // A missing Id returns false and adds nothing, though an empty list may already have been
        // created for the type.
        return new EsentOperationResult(false, 0L);
      }
    }

    private IEsentOperationResult BulkUpdate<T>(T[] documents)
      where T : IIdentifiable
    {
      var allDocumentsWhereUpdated = true;
      if (documents.None())
      {
        return new EsentOperationResult(true, 0L);
      }

      // Keeps going after a missing Id, so the other documents are still replaced while the
      // overall result reports false.
      foreach (var document in documents)
      {
        if (!_objects.TryGetValue(document.GetType(), out var originalDocuments))
        {
          originalDocuments = new List<IIdentifiable>();
          _objects.Add(documents.First().GetType(), originalDocuments);
        }

        var removedObject = originalDocuments.FirstOrDefault(o => o.Id == document.Id);
        if (removedObject != null)
        {
          originalDocuments.Remove(removedObject);
          originalDocuments.Add(document);
        }
        else
        {
          allDocumentsWhereUpdated = false;
        }
      }

      return new EsentOperationResult(allDocumentsWhereUpdated, 0L);
    }

    public IEsentOperationResult Delete<T>(T document)
      where T : IIdentifiable
    {
      return Delete(document.Id, document.GetType());
    }

    public IEsentOperationResult Delete(Guid id, Type type)
    {
      if (!_objects.TryGetValue(type, out var documents))
      {
        documents = new List<IIdentifiable>();
        _objects.Add(type, documents);
      }

      // A missing Id returns false; an unknown type first gets an empty list.
      var deletedObject = documents.FirstOrDefault(o => o.Id == id);

      if (deletedObject != null)
      {
        documents.Remove(deletedObject);
        return new EsentOperationResult(true, 0L);
      }
      else
      {
        return new EsentOperationResult(false, 0L);
      }
    }

    public IEsentOperationResult Persist(IIdentifiable[] inserts,
      IIdentifiable[] updates,
      Dictionary<Type, Guid[]> toDeleteIdsByType)
    {
      // && short-circuits, so if BulkUpdate fails because any Id is missing, BulkDelete never runs
      // and nothing is deleted.
      return new EsentOperationResult(BulkAdd(inserts).Success && BulkUpdate(updates).Success && BulkDelete(toDeleteIdsByType).Success, 0L);
    }

    private IEsentOperationResult BulkDelete(Guid[] ids, Type type)
    {
      var allDocumentsWhereUpdated = true;

      if (!_objects.TryGetValue(type, out var documents))
      {
        documents = new List<IIdentifiable>();
        _objects.Add(type, documents);
      }

      // Each found Id is removed; any missing Id makes the result false without stopping the loop.
      foreach (var id in ids)
      {
        var deletedObject = documents.FirstOrDefault(o => o.Id == id);

        if (deletedObject != null)
        {
          documents.Remove(deletedObject);
        }
        else
        {
          allDocumentsWhereUpdated = false;
        }
      }

      return new EsentOperationResult(allDocumentsWhereUpdated, 0L);
    }

    private IEsentOperationResult BulkDelete(IDictionary<Type, Guid[]> idsByType)
    {
      var success = true;
      foreach (var item in idsByType)
      {
        // Once success is false, && skips the remaining BulkDelete calls. For example, if the
        // first type lists a missing Id, documents of every later type stay stored.
        success = success && BulkDelete(item.Value, item.Key).Success;
      }

      return new EsentOperationResult(success, 0L);
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Lets callers use BeginTransaction in a using block; disposing does nothing.
    /// </summary>
    private class EmptyTransaction : IDisposable
    {
      public void Dispose() { }
    }
  }
}
