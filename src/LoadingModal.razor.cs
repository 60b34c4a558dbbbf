/*
 * Shows a titled modal with a message above a spinner and no buttons, so it gives no result; the
 * message can be rewritten after the modal is shown.
 */
using Solrotix.Modals.Base;
using Solrotix.Modals.Utility.Models;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Solrotix.Modals.Utility;

/// <summary>
///     Represent a loading modal, which display a title, a message and a spinner.
/// </summary>
public class LoadingModal : BaseModal<BasicModalData>
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Nothing renders until a data object is set, because the header and body read from it.
        if (Context == null)
            return;

        builder.OpenComponent<ModalLayout>(0);
        builder.AddComponentParameter(1, "Class", Class);
        builder.AddAttribute(2, "Header", (RenderFragment)((headerBuilder) =>
        {
            headerBuilder.AddContent(3, Context.Title);
        }));
        builder.AddAttribute(4, "Body", (RenderFragment)((bodyBuilder) =>
        {
            bodyBuilder.OpenElement(5, "div");
            bodyBuilder.AddAttribute(6, "style", "display: flex; flex-direction: column; justify-content: center; align-items: center;");
            bodyBuilder.OpenElement(7, "h4");
            bodyBuilder.AddContent(8, Context.Message);
            bodyBuilder.CloseElement();
            bodyBuilder.AddMarkupContent(9, "\n            ");
            // The spinner markup is fixed text; only the title and message come from the data
            // object.
            bodyBuilder.AddMarkupContent(10, "<div class=\"spinner-border\" role=\"status\"><span class=\"sr-only\"></span></div>");
            bodyBuilder.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    ///     Update the displayed message.
    /// </summary>
    /// <param name="message"></param>
    public async Task UpdateMessage(string message)
    {
        // Without a data object there is nowhere to store the message, so the call does nothing.
        if (Context == null)
            return;

        Context.Message = message;

        // The new message is stored on the data object the body reads, and Update is awaited so
        // the body is rebuilt with it.
        await Update();
    }

    public override string Class { get; set; } = "solrotix-small-modal";
}
