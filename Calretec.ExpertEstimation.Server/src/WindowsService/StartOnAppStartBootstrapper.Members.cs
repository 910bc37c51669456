/*
 * Gives the bootstrapper a readonly field that holds a sequence of IStartWhenAppStarts instances.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Server.WindowsService
{
    partial class StartOnAppStartBootstrapper
    {
        /// <summary>
        /// Being readonly, it can be assigned only while the bootstrapper is being constructed.
        /// </summary>
        private readonly IEnumerable<IStartWhenAppStarts> _startables;
    }
}
