/*
 * Contract that tracks one current modal window together with its view model. The two are set in
 * one call, there is a query for whether one is set, and each can be read back, possibly as null.
 */
#nullable enable

using System.Windows;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    public interface IModalWindowManager
    {
        bool HasCurrentModalViewModel { get; }

        void SetCurrentModalViewModel(Window window, object viewModel);

        ViewModel? GetCurrentModalViewModel();

        Window? GetCurrentModalWindow();
    }
}
