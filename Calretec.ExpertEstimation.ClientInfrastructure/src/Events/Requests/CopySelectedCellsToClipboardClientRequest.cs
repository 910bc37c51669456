/*
 * Scoped request that collects clipboard data in a dictionary keyed by format name.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class CopySelectedCellsToClipboardClientRequest : ScopedClientRequestBase
    {
        /// <summary>
        /// Public field created empty with the request, so responders can add entries without a
        /// null check.
        /// </summary>
        public Dictionary<string, object> ClipboardFormats = new Dictionary<string, object>();

        public CopySelectedCellsToClipboardClientRequest(Guid scopeId) : base(scopeId)
        {
        }
    }
}
