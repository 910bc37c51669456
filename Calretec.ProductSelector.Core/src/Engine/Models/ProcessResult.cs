/*
 * Outcome of an operation: a success flag plus an optional error message. Equality compares both
 * fields by value, so new ProcessResult(true, null) equals Success even though it is a different
 * instance.
 */
namespace Calretec.ProductSelector.Core.Engine.Models;

public sealed class ProcessResult
{
    public static readonly ProcessResult Success = new(true, null);

    public ProcessResult(bool isSuccess, string? errorMessage)
    {
        IsSuccess = isSuccess;
        ErrorMessage = errorMessage;
    }

    public bool IsSuccess { get; }

    public string? ErrorMessage { get; }

    public static ProcessResult Error(string errorMessage) => new(false, errorMessage);

    /// <summary>
    /// Uses the static object.Equals, which handles nulls: two null results compare equal, and a
    /// null result never equals a non-null one.
    /// </summary>
    public static bool operator ==(ProcessResult? left, ProcessResult? right) => Equals(left, right);
    
    public static bool operator !=(ProcessResult? left, ProcessResult? right) => !Equals(left, right);

    private bool Equals(ProcessResult other) => EqualityComparer<(bool IsSuccess, string? ErrorMessage)>.Default
        .Equals((IsSuccess, ErrorMessage), (other.IsSuccess, other.ErrorMessage));
    
    public override bool Equals(object? obj) => ReferenceEquals(this, obj) || obj is ProcessResult other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(IsSuccess, ErrorMessage);
}
