using Solrotix.Modals.Abstractions.Interfaces;

namespace Solrotix.Modals.Base;

/// <summary>
///     Represent a modal that answers with a <typeparamref name="TResult"/>.
/// </summary>
public abstract class AbstractResultBaseModal<TResult, TContext> : BaseModal<TContext> where TContext : IModalContext
{
    /// <summary>
    ///     Wait for the answer; a cancelled <paramref name="cancellationToken"/> ends the wait.
    /// </summary>
    public abstract Task<TResult> AwaitResult(CancellationToken? cancellationToken = default);

    /// <summary>
    ///     Make the modal ready to be answered again.
    /// </summary>
    public abstract Task ResetResult();
}
