/*
 * Contract for resolving Caliburn.Micro screens by generic type argument or by a runtime Type.
 */
using System;
using Caliburn.Micro;

namespace Calretec.ProductSelector.UI
{
    public interface IViewModelLocator
    {
        IScreen Locate<T>() where T : IScreen;

        IScreen Locate(Type t);
    }
}
