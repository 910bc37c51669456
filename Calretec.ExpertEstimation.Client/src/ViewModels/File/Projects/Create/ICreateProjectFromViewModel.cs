/*
 * Contract for a create-project view: CanCreate gates Create, which yields Caliburn.Micro results,
 * and RequestClose asks the host to close the view.
 */
using System;
using System.Collections.Generic;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create
{
    public interface ICreateProjectFromViewModel
    {
        bool CanCreate { get; }

        IEnumerable<IResult> Create();

        event EventHandler<EventArgs> RequestClose;
    }
}
