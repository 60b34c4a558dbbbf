using Solrotix.Modals.Base;
using Solrotix.Modals.Utility.Models;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using System.Threading;

namespace Solrotix.Modals.Utility;

/// <summary>
///     Represent an info modal, which display a message with an OK button. It can return true both "OK" button is clicked ( or the modal is closed by clicking outside the modal).
/// </summary>
public class InfoModal : AbstractResultBaseModal<bool, InfoModalData>
{
    /// <summary>
    /// Set only by the reference capture during rendering, so it stays null until the first render
    /// with a context.
    /// </summary>
    private ModalLayout _layoutPopUp;
    private string _headerClass, _bodyClass, _footerClass;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Context == null)
            return;

        builder.OpenComponent<ModalLayout>(0);
        builder.AddAttribute(1, "Header", (RenderFragment)((headerBuilder) =>
        {
            headerBuilder.AddContent(2, Context.Title);
        }));
        builder.AddAttribute(3, "Body", (RenderFragment)((bodyBuilder) =>
        {
            bodyBuilder.OpenElement(4, "div");
            bodyBuilder.AddAttribute(5, "class", "solrotix-info-modal-message");
            bodyBuilder.AddAttribute(6, "b-agwtsb0f4j");
            bodyBuilder.AddContent(7, Context.Message);
            bodyBuilder.CloseElement();
        }));
        builder.AddAttribute(8, "Footer", (RenderFragment)((footerBuilder) =>
        {
            footerBuilder.OpenElement(9, "button");
            footerBuilder.AddAttribute<MouseEventArgs>(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onclickOk));
            footerBuilder.AddAttribute(11, "class", "solrotix-btn solrotix-btn-confirm-color");
            footerBuilder.AddAttribute(12, "b-agwtsb0f4j");
            footerBuilder.AddContent(13, Context.ValidationButton);
            footerBuilder.CloseElement();
        }));
        builder.AddComponentParameter(14, "Class", Class);
        builder.AddComponentParameter(15, "HeaderClass", HeaderClass);
        builder.AddComponentParameter(16, "BodyClass", BodyClass);
        builder.AddComponentParameter(17, "FooterClass", FooterClass);
        builder.AddComponentReferenceCapture(18, (value) =>
        {
            _layoutPopUp = (ModalLayout)value;
        });
        builder.CloseComponent();
    }

    /// <summary>
    ///     Represent the callback when the OK button is clicked.
    /// </summary>
    [Parameter]
    public Action OnClickOk { get; set; }

    /// <summary>
    ///     Represent the Header class of the layout.
    ///     <para />
    ///     See <see cref="ModalLayout.HeaderClass"/>.
    /// </summary>
    [Parameter]
    public string HeaderClass
    {
        // The class properties are kept here and handed to the layout on each render, so they can
        // be set before the first one.
        get
        {
            return _headerClass;
        }
        set
        {
            _headerClass = value;
        }
    }
    [Parameter]
    public string BodyClass
    {
        get
        {
            return _bodyClass;
        }
        set
        {
            _bodyClass = value;
        }
    }
    [Parameter]
    public string FooterClass
    {
        get
        {
            return _footerClass;
        }
        set
        {
            _footerClass = value;
        }
    }

    /// <summary>
    /// Always answers true; the OK button is the only choice.
    /// </summary>
    private async Task _onclickOk()
    {
        Result = true;

        if (OnClickOk != null)
        {
            OnClickOk.Invoke();
        }
        else await Hide();

        // Cancelling wakes the waiting delay in AwaitResult, which treats the cancellation as the
        // answer arriving; once it has, the source is disposed until ResetResult.
        if (!ResultAvailable)
            await _resultCancelation.CancelAsync();
    }

    public override async Task SetParametersAsync(ParameterView parameters)
    {
        // Checked before the base call, which would otherwise already hold the new IsShown value.
        var isShownUpdated = parameters.TryGetValue<bool>(nameof(IsShown), out var newIsShownValue) && newIsShownValue != IsShown;
        await base.SetParametersAsync(parameters);

        if (isShownUpdated)
        {
            await Update();
        }
    }

    #region Implements ResultBaseModal
    public bool ResultAvailable { get; internal set; }
    public bool Result { get; internal set; }
    private CancellationTokenSource _resultCancelation = new();

    /// <summary>
    /// A 15-minute delay repeats until a click cancels it; caller tokens are polled every 200 ms in
    /// a task that cancels it the same way once they are cancelled.
    /// </summary>
    public override async Task<bool> AwaitResult(CancellationToken? cancellationToken = default)
    {
        while (!ResultAvailable)
        {
            try
            {
                if (cancellationToken != null)
                {
                    _ = Task.Run(async () =>
                    {
                        while (!cancellationToken.Value.IsCancellationRequested && !ResultAvailable)
                            await Task.Delay(TimeSpan.FromMilliseconds(200));

                        if (!ResultAvailable)
                            await _resultCancelation.CancelAsync();
                    });

                }

                await Task.Delay(TimeSpan.FromMinutes(15), _resultCancelation.Token);
            }
            catch (TaskCanceledException)
            {
                ResultAvailable = true;
            }
        }

        // Disposed after one answer; ResetResult gives a fresh source for a second wait.
        _resultCancelation.Dispose();

        return Result;
    }

    public override async Task ResetResult()
    {
        ResultAvailable = false;
        _resultCancelation = new();
    }
    #endregion Implements ResultBaseModal

    [Parameter]
    public override string Class { get; set; } = "solrotix-medium-modal";
}
