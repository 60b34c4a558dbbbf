using Solrotix.Modals.Abstractions.Interfaces;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Solrotix.Modals.Base;

/// <summary>
///     Renders every modal the <see cref="IModalService"/> shows; place it once on an interactive page or layout.
/// </summary>
public class ModalContainer : ComponentBase, IDisposable
{
    [Inject]
    private IModalService ModalService { get; set; }

    private ModalService Service => (ModalService)ModalService;

    protected override void OnInitialized()
    {
        Service.Changed += OnChanged;
    }

    private void OnChanged()
    {
        _ = InvokeAsync(StateHasChanged);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        foreach (var shown in Service.Modals)
        {
            builder.OpenElement(0, "div");
            builder.SetKey(shown);
            builder.AddAttribute(1, "class", "solrotix-modal-backdrop");
            // Only a click outside the dialog gets here: the layout stops the ones inside it.
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                if (shown.Context.CloseOnClickOutside)
                    Service.Close(shown);
            }));
            builder.OpenComponent(3, shown.Type);
            builder.AddComponentParameter(4, "Context", shown.Context);
            builder.AddComponentParameter(5, "IsShown", true);
            builder.AddComponentParameter(6, "IsShownChanged", EventCallback.Factory.Create<bool>(this, isShown =>
            {
                if (!isShown)
                    Service.Close(shown);
            }));
            builder.AddComponentReferenceCapture(7, (value) =>
            {
                shown.Instance = (ComponentBase)value;
            });
            builder.CloseComponent();
            builder.CloseElement();
        }
    }

    /// <summary>
    ///     The modals have rendered by now, so their callers get the live instances.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        foreach (var shown in Service.Modals.Where(shown => shown.Instance != null))
            shown.Rendered.TrySetResult(shown.Instance);
    }

    public void Dispose()
    {
        Service.Changed -= OnChanged;
    }
}
