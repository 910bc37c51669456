/*
 * Event data carrying the selected function's name, set once through the constructor.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls
{
    public class FunctionSelectedEventArgs : EventArgs
    {
        public FunctionSelectedEventArgs(string function)
        {
            Function = function;
        }

        public string Function { get; private set; }
    }
}
