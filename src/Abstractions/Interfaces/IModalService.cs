using Solrotix.Modals.Base;

namespace Solrotix.Modals.Abstractions.Interfaces;

/// <summary>
///     Shows modals in the app's <see cref="ModalContainer"/>.
/// </summary>
public interface IModalService
{
    /// <summary>
    ///     Shows <typeparamref name="TModal"/> with <paramref name="data"/> as its Context and returns the modal once it has rendered.
    /// </summary>
    Task<TModal> ShowModal<TModal, TData>(TData data) where TModal : BaseModal<TData> where TData : IModalContext;

    /// <summary>
    ///     Shows <typeparamref name="TModal"/> like <see cref="ShowModal{TModal, TData}"/> and returns its answer.
    /// </summary>
    Task<TResult> ShowModalAndAwaitResult<TModal, TResult, TData>(TData data) where TModal : AbstractResultBaseModal<TResult, TData> where TData : IModalContext;
}
