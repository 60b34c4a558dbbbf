using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Solrotix.Modals.Base;

/// <summary>
///     Represent the dialog every modal renders: a header, a body and a footer.
/// </summary>
public class ModalLayout : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", $"solrotix-modal {Class}");
        // A click inside the dialog never reaches the backdrop.
        builder.AddEventStopPropagationAttribute(2, "onclick", true);
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", HeaderClass);
        builder.AddContent(5, Header);
        builder.CloseElement();
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", BodyClass);
        builder.AddContent(8, Body);
        builder.CloseElement();
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", FooterClass);
        builder.AddContent(11, Footer);
        builder.CloseElement();
        builder.CloseElement();
    }

    [Parameter]
    public RenderFragment Header { get; set; }

    [Parameter]
    public RenderFragment Body { get; set; }

    [Parameter]
    public RenderFragment Footer { get; set; }

    [Parameter]
    public string Class { get; set; }

    /// <summary>
    ///     Class of the header part.
    /// </summary>
    [Parameter]
    public string HeaderClass { get; set; }

    [Parameter]
    public string BodyClass { get; set; }

    [Parameter]
    public string FooterClass { get; set; }
}
