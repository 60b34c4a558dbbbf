using Solrotix.Modals.Abstractions.Interfaces;

using Microsoft.AspNetCore.Components;

namespace Solrotix.Modals.Base;

/// <summary>
///     Represent a modal shown by the <see cref="IModalService"/> with its data as <see cref="Context"/>.
/// </summary>
public abstract class BaseModal<TContext> : ComponentBase where TContext : IModalContext
{
    [Parameter]
    public TContext Context { get; set; }

    [Parameter]
    public bool IsShown { get; set; }

    /// <summary>
    ///     Called by <see cref="Hide"/>, so the <see cref="ModalContainer"/> takes the modal off the page.
    /// </summary>
    [Parameter]
    public EventCallback<bool> IsShownChanged { get; set; }

    /// <summary>
    ///     Represent the class of the <see cref="ModalLayout"/>.
    /// </summary>
    [Parameter]
    public virtual string Class { get; set; }

    /// <summary>
    ///     Close the modal.
    /// </summary>
    public async Task Hide()
    {
        IsShown = false;

        await InvokeAsync(() => IsShownChanged.InvokeAsync(IsShown));
    }

    /// <summary>
    ///     Render the modal again; can be called from any thread.
    /// </summary>
    public async Task Update()
    {
        await InvokeAsync(StateHasChanged);
    }
}
