using Solrotix.Modals.Abstractions.Interfaces;

using Microsoft.AspNetCore.Components;

namespace Solrotix.Modals.Base;

/// <summary>
///     Shows modals in the app's <see cref="ModalContainer"/>; register it as a scoped <see cref="IModalService"/>.
/// </summary>
public class ModalService : IModalService
{
    /// <summary>
    ///     A modal on the page: its type, its data, the instance once rendered and a token cancelled when it is closed.
    /// </summary>
    internal class ShownModal(Type type, IModalContext context)
    {
        public Type Type { get; } = type;
        public IModalContext Context { get; } = context;
        public ComponentBase Instance { get; set; }
        public TaskCompletionSource<ComponentBase> Rendered { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);
        public CancellationTokenSource Closed { get; } = new();
    }

    internal List<ShownModal> Modals { get; } = new();

    /// <summary>
    ///     Raised when a modal is shown or closed, so the container renders again.
    /// </summary>
    internal event Action Changed;

    public async Task<TModal> ShowModal<TModal, TData>(TData data) where TModal : BaseModal<TData> where TData : IModalContext
    {
        return (TModal)await Show(typeof(TModal), data).Rendered.Task;
    }

    public async Task<TResult> ShowModalAndAwaitResult<TModal, TResult, TData>(TData data) where TModal : AbstractResultBaseModal<TResult, TData> where TData : IModalContext
    {
        var shown = Show(typeof(TModal), data);
        var modal = (TModal)await shown.Rendered.Task;

        return await modal.AwaitResult(shown.Closed.Token);
    }

    private ShownModal Show(Type type, IModalContext context)
    {
        var shown = new ShownModal(type, context);
        Modals.Add(shown);
        Changed?.Invoke();

        return shown;
    }

    internal void Close(ShownModal shown)
    {
        Modals.Remove(shown);
        shown.Closed.Cancel();
        Changed?.Invoke();
    }
}
