/*
 * Gives every domain object a Guid Id: the parameterless constructor creates a fresh one, the
 * other keeps a supplied one.
 */
using System;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities;

public abstract class Entity : IEntity, IDomainObject
{
    protected Entity()
    {
        Id = Guid.NewGuid();
    }
    protected Entity(Guid id)
    {
        Id = id;
    }

    /// <summary>
    /// The explicit name keeps the JSON key "Id" whatever naming rules the serializer is given.
    /// </summary>
    [JsonProperty(nameof(Id))]
    public Guid Id { get; set; }
}
