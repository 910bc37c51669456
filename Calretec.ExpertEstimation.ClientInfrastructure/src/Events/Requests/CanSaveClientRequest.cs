/*
 * Scoped save check that starts with CanSave true and no validation results, so a responder only
 * needs to act when saving must be blocked.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class CanSaveClientRequest : ScopedClientRequestBase
    {
        /// <summary>
        /// Starts as an empty array rather than null.
        /// </summary>
        public ValidationResult[] ValidationResults { get; set; } = Array.Empty<ValidationResult>();

        public CanSaveClientRequest(Guid scopeId) : base(scopeId)
        {
            // Turned off here, unlike the ClientRequestBase default of true.
            StopsOnceHandled = false;
            CanSave = true;
        }

        public bool CanSave { get; set; }
    }
}
