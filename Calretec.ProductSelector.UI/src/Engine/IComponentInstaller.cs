/*
 * Contract for laying down a component package already retrieved as zip bytes, at the paths an
 * InstallContext gives.
 */
using Calretec.ProductSelector.UI.Engine.Models;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine
{
    public interface IComponentInstaller
    {
        void Install(byte[] productZip, ComponentDescriptionViewModel component, InstallContext context, IProgressReporter progressReporter);
    }
}
