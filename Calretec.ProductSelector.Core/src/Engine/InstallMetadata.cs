/*
 * Mutable holder for a single InstallationType value.
 */
using Calretec.ProductSelector.Core.Engine.Models;

namespace Calretec.ProductSelector.Core.Engine;

public class InstallMetadata
{
  public InstallationType InstallationType { get; set; }
}
