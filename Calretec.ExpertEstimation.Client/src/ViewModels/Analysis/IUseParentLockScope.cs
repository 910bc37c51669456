/*
 * Lets a view model take a lock scope Guid handed down by its parent.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis;
public interface IUseParentLockScope
{
  void SetLockScope(Guid lockScope);
}
