/*
 * Lists every registered macro, and the macros offered to a given IUseCommonPhrases consumer.
 */
using System.Collections.Generic;
using System.Windows;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;

namespace Calretec.ExpertEstimation.Client.Features.Macros
{
    public interface IMacroManager
    {
        IEnumerable<IAmAMacro> RegisteredMacros { get; }
        IEnumerable<IAmAMacro> GetContextualMacros(IUseCommonPhrases consumer);
    }
}
