/*
 * Class-level marker that stores a message string and an AllowInteraction flag; the flag starts
 * true and can be set false with a named argument, e.g. [ExecutesInBackground("Saving",
 * AllowInteraction = false)].
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Operations
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class ExecutesInBackgroundAttribute : Attribute
    {
        private readonly string _message;

        public ExecutesInBackgroundAttribute(string message)
        {
            _message = message;
            AllowInteraction = true;
        }

        public string Message => _message;

        public bool AllowInteraction { get; set; }
    }
}
