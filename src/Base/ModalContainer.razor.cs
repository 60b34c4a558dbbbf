using Solrotix.Modals.Abstractions.Interfaces;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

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
            builder.OpenComponent(2, shown.Type);
            builder.AddComponentParameter(3, "Context", shown.Context);
            builder.AddComponentParameter(4, "IsShown", true);
            builder.AddComponentParameter(5, "IsShownChanged", EventCallback.Factory.Create<bool>(this, isShown =>
            {
                if (!isShown)
                    Service.Close(shown);
            }));
            builder.AddComponentReferenceCapture(6, (value) =>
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
