using Solrotix.Modals.Base;
using Solrotix.Modals.Utility.Models;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Solrotix.Modals.Utility;

/// <summary>
///     Represent a question modal, which display a message with a Yes/True button and a No/False button. It returns true when the Yes/True button is clicked and false when the No/False button is clicked.
/// </summary>
public class BooleanQuestionModal : AbstractResultBaseModal<bool, BooleanQuestionModalData>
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
            bodyBuilder.AddAttribute(6, "b-m1nwa0n1ju");
            bodyBuilder.AddContent(7, Context.Message);
            bodyBuilder.CloseElement();
        }));
        builder.AddAttribute(8, "Footer", (RenderFragment)((footerBuilder) =>
        {
            footerBuilder.OpenElement(9, "button");
            footerBuilder.AddAttribute<MouseEventArgs>(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onclickTrue));
            footerBuilder.AddAttribute(11, "class", "solrotix-btn solrotix-btn-true-color");
            footerBuilder.AddAttribute(12, "b-m1nwa0n1ju");
            footerBuilder.AddContent(13, Context.TrueButton);
            footerBuilder.CloseElement();
            footerBuilder.AddMarkupContent(14, "\n            ");
            footerBuilder.OpenElement(15, "button");
            footerBuilder.AddAttribute<MouseEventArgs>(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _onclickFalse));
            footerBuilder.AddAttribute(17, "class", "solrotix-btn solrotix-btn-false-color");
            footerBuilder.AddAttribute(18, "b-m1nwa0n1ju");
            footerBuilder.AddContent(19, Context.FalseButton);
            footerBuilder.CloseElement();
        }));
        builder.AddComponentParameter(20, "Class", Class);
        builder.AddComponentParameter(21, "HeaderClass", HeaderClass);
        builder.AddComponentParameter(22, "BodyClass", BodyClass);
        builder.AddComponentParameter(23, "FooterClass", FooterClass);
        builder.AddComponentReferenceCapture(24, (value) =>
        {
            _layoutPopUp = (ModalLayout)value;
        });
        builder.CloseComponent();
    }

    /// <summary>
    ///     Represent the callback when the Yes/True button is clicked.
    /// </summary>
    [Parameter]
    public Action OnClickTrue { get; set; }
    /// <summary>
    ///     Represent the callback when the No/False button is clicked.
    /// </summary>
    [Parameter]
    public Action OnClickFalse { get; set; }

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
    /// Result is set before the callback or Hide runs so that anything they trigger already sees
    /// the answer.
    /// </summary>
    private async Task _onclickTrue()
    {
        Result = true;

        if (OnClickTrue != null)
        {
            OnClickTrue.Invoke();
        }
        else await Hide();

        // Cancelling wakes the waiting delay in AwaitResult, which treats the cancellation as the
        // answer arriving; once it has, the source is disposed until ResetResult.
        if (!ResultAvailable)
            await _resultCancelation.CancelAsync();
    }

    private async Task _onclickFalse()
    {
        Result = false;

        if (OnClickFalse != null)
        {
            OnClickFalse.Invoke();
        }
        else await Hide();

        if (!ResultAvailable)
            await _resultCancelation.CancelAsync();
    }

    public override async Task SetParametersAsync(ParameterView parameters)
    {
        // The IsShown change is detected before the base applies the new values, since afterwards
        // old and new would compare equal.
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
    /// Waits on a 15-minute delay that a click or the caller's token cancels; a timeout simply
    /// starts another round while no result is available.
    /// </summary>
    public override async Task<bool> AwaitResult(CancellationToken? cancellationToken = default)
    {
        while (!ResultAvailable)
        {
            try
            {
                // A caller token is watched by polling every 200 ms; once it is cancelled, the
                // watcher cancels the delay as a click does.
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
                // Any cancellation, including a click, marks the result available and ends the
                // loop.
                ResultAvailable = true;
            }
        }

        // The source is disposed after one answer; ResetResult gives a fresh one for the next.
        _resultCancelation.Dispose();

        return Result;
    }

    public override async Task ResetResult()
    {
        // The flag is cleared and the disposed source replaced; Result keeps its previous value
        // until the next click.
        ResultAvailable = false;
        _resultCancelation = new();
    }
    #endregion Implements ResultBaseModal

    [Parameter]
    public override string Class { get; set; } = "solrotix-medium-modal";
}
