/*
 * Exposes a units lookup view model, covariant in its type, and starts setting a unit from an
 * editor's new-value event.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.UnitsLookup;
using DevExpress.Xpf.Editors;

namespace Calretec.ExpertEstimation.Client.ViewModels;

public interface IHaveUnitLookupEdit<out T> where T : UnitsLookupViewModel
{
  T UnitsLookupViewModel { get; }
  IEnumerable<IResult> InitiateSetUnit(ProcessNewValueEventArgs e);
}
