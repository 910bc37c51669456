/*
 * Generic repository keyed by Guid: add one or many items, get one, all or several as arrays,
 * update by id, remove and delete.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Storage.AutosaveStorage;

public interface ILiteDbRepository<T>
{
    void Add(T data);
    void AddMany(IEnumerable<T> items);
    T Get(Guid id);
    T[] GetAll();
    T[] GetMany(Guid[] ids);
    void Remove(Guid id);
    void Update(Guid id, T data);
    void Delete(Guid id);
}
