/*
 * Resolves screens from the static container, so LetThereBeIoC must have run first. The Type
 * overload rejects types that are not IScreen with InvalidOperationException before asking the
 * container.
 */
using Autofac;
using Caliburn.Micro;
using System;
using Calretec.ProductSelector.UI.Infrastructure;

namespace Calretec.ProductSelector.UI
{
    public class ViewModelLocator : IViewModelLocator
    {
        public IScreen Locate<T>() where T : IScreen
        {
            return IoC.Container.Resolve<T>();
        }

        public IScreen Locate(Type t)
        {
            if (!typeof(IScreen).IsAssignableFrom(t))
            {
                throw new InvalidOperationException("Can only locate IScreen implementations");
            }

            return IoC.Container.Resolve(t) as IScreen;
        }
    }
}
