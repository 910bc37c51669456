/*
 * Exposes a read-write resource id that may be null.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels;

public interface IHaveAResourceId
{
  Guid? ResourceId { get; set; }
}
