/*
 * Request shape for updating a code: its id and its code set id.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    public interface IUpdateCodeRequest : IRequestResponse
    {
        Guid Id { get; set; }
        Guid CodeSetId { get; set; }
    }
}
