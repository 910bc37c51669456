/*
 * Exposes a get-only URI path string for a node's image.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ProjectProperties
{
    public interface INodeWithImageUriPath
    {
        String UriPath { get; }
    }
}
