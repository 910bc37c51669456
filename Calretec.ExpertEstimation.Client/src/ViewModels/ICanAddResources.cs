/*
 * Starts adding a resource from an editor's new-value event and yields Caliburn.Micro results.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using DevExpress.Xpf.Editors;

namespace Calretec.ExpertEstimation.Client.ViewModels;

public interface ICanAddResources
{
  IEnumerable<IResult> InitiateAddResource(ProcessNewValueEventArgs e);
}
