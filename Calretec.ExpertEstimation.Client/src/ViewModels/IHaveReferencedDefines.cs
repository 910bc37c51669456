/*
 * Exposes the referenced defines as a mutable Dictionary keyed by string.
 */
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.ViewModels;

public interface IHaveReferencedDefines
{
  Dictionary<string, IReferenceDefine> ReferencedDefines { get; }
}
