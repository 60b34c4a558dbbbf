/*
 * Shows modals through ModalService inside a ModalContainer rendered by bUnit, then reads and
 * clicks the markup as a user would. A helper runs each show call on the renderer's dispatcher. A
 * show that ends in an answer is kept as a task and awaited only after the click that gives that
 * answer. The tests cover the extension shows, direct use of a shown instance, the backdrop rule,
 * token cancellation and answering again after a reset.
 */
using Xunit;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using Solrotix.Modals.Abstractions.Interfaces;
using Solrotix.Modals.Base;
using Solrotix.Modals.Utility.Extents;
using Solrotix.Modals.Utility.Models;

namespace Solrotix.Modals.Utility.Tests;

/// <summary>
/// Each test shows modals through ModalService in a rendered ModalContainer, as an app does.
/// </summary>
public class ModalServiceTests : BunitContext
{
    private readonly IRenderedComponent<ModalContainer> _container;
    private readonly IModalService _service;

    public ModalServiceTests()
    {
        Services.AddScoped<IModalService, ModalService>();
        // The container is rendered first so that its OnInitialized has subscribed to Changed
        // before any modal is shown.
        _container = Render<ModalContainer>();
        // Resolved from the same provider the container injects from, so modals shown through it
        // appear in that container.
        _service = Services.GetRequiredService<IModalService>();
    }

    // Called on the renderer's dispatcher, as from a component's event handler.
    private Task<T> Show<T>(Func<IModalService, Task<T>> show) => _container.InvokeAsync(() => show(_service));

    /// <summary>
    /// Single fails the test if no button, or more than one, has this text, so button labels across
    /// open modals must differ.
    /// </summary>
    private AngleSharp.Dom.IElement Button(string text) => _container.FindAll("button").Single(button => button.TextContent == text);

    /// <summary>
    /// Find takes the first match, which is the header div because ModalLayout renders header, body
    /// and footer in that order.
    /// </summary>
    private string Header => _container.Find(".solrotix-modal > div").TextContent;

    private void AssertNoModal() => Assert.Empty(_container.FindAll(".solrotix-modal"));

    [Fact]
    public async Task ShowInfo_ShowsTextAndAnswersTrueOnClick()
    {
        // Not awaited here, because the task ends only once the button below is clicked.
        var answer = Show(service => service.ShowInfo("Saved", "All done.", "Fine"));

        Assert.Equal("Saved", Header);
        Assert.Equal("All done.", _container.Find(".solrotix-info-modal-message").TextContent);
        Assert.Contains("solrotix-medium-modal", _container.Find(".solrotix-modal").ClassName);
        Button("Fine").Click();
        Assert.True(await answer);
        AssertNoModal();
    }

    [Theory]
    [InlineData("Keep", true)]
    [InlineData("Drop", false)]
    public async Task ShowBooleanQuestion_AnswersWithTheClickedButton(string clicked, bool expected)
    {
        var answer = Show(service => service.ShowBooleanQuestion("File", "Keep the file?", "Keep", "Drop"));

        Assert.Equal("File", Header);
        Assert.Equal("Keep the file?", _container.Find(".solrotix-info-modal-message").TextContent);
        Button(clicked).Click();
        Assert.Equal(expected, await answer);
        AssertNoModal();
    }

    [Fact]
    public async Task ShowLoading_UpdatesMessageThenHides()
    {
        // Awaited at once, since the result is the rendered modal that the later steps update and
        // hide.
        var loading = await Show(service => service.ShowLoading("Working", "Step 1"));

        Assert.Equal("Working", Header);
        Assert.Equal("Step 1", _container.Find("h4").TextContent);
        await loading.UpdateMessage("Step 2");
        Assert.Equal("Step 2", _container.Find("h4").TextContent);
        await loading.Hide();
        AssertNoModal();
    }

    [Fact]
    public async Task ShowModal_InstanceCallbackAndClassesReachThePage()
    {
        var modal = await Show(service => service.ShowModal<InfoModal, InfoModalData>(new InfoModalData { Title = "T", Message = "M", ValidationButton = "OK" }));
        var clicks = 0;
        // The instance is the live component that ModalContainer captured, so a callback set after
        // showing still runs on the click.
        modal.OnClickOk = () => clicks++;

        Button("OK").Click();
        Assert.Equal(1, clicks);
        Assert.Equal("T", Header);

        modal.HeaderClass = "warning";
        // Setting a property does not re-render the modal. Update runs StateHasChanged on the
        // dispatcher so the header picks up the class.
        await modal.Update();
        Assert.Equal("warning", _container.Find(".solrotix-modal > div").ClassName);

        // A parent may also pass the classes as parameters, before the layout exists.
        var info = Render<InfoModal>(parameters => parameters.Add(m => m.Context, new InfoModalData()).Add(m => m.HeaderClass, "header"));
        var question = Render<BooleanQuestionModal>(parameters => parameters.Add(m => m.Context, new BooleanQuestionModalData()).Add(m => m.FooterClass, "footer"));
        Assert.Equal("header", info.Find(".solrotix-modal > div").ClassName);
        // The footer is the last of the three divs the layout renders.
        Assert.Equal("footer", question.Find(".solrotix-modal > div:last-child").ClassName);
    }

    // How a result modal's wait ends: a click outside, the caller's token, and answers after ResetResult.

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task ClickOutside_ClosesOnlyWhenTheContextAllows(bool closeOnClickOutside)
    {
        var answer = Show(service => service.ShowModalAndAwaitResult<InfoModal, bool, InfoModalData>(new InfoModalData { Title = "T", CloseOnClickOutside = closeOnClickOutside }));

        // The layout stops a click inside the dialog before it reaches the backdrop's handler.
        Assert.Throws<MissingEventHandlerException>(() => _container.Find(".solrotix-info-modal-message").Click());
        // When the flag is set, the backdrop handler calls Close, which cancels the Closed token
        // given to the wait, and the wait answers false.
        _container.Find(".solrotix-modal-backdrop").Click();

        if (closeOnClickOutside)
        {
            // WaitAsync bounds the wait, so a modal that stays open fails the test instead of
            // hanging it.
            Assert.False(await answer.WaitAsync(TimeSpan.FromSeconds(5)));
            AssertNoModal();
        }
        else
        {
            // Gives a modal that closes by mistake time to finish the task before the checks that
            // it is still pending and shown.
            await Task.Delay(500);
            Assert.False(answer.IsCompleted);
            Assert.Equal("T", Header);
        }
    }

    [Fact]
    public async Task AwaitResult_EndsWhenTheCallersTokenIsCancelled()
    {
        var modal = await Show(service => service.ShowModal<BooleanQuestionModal, BooleanQuestionModalData>(new BooleanQuestionModalData()));
        using var cancellation = new CancellationTokenSource();

        // The modal stays on the page, so only the caller's own token ends this wait, and it
        // answers false.
        var answer = modal.AwaitResult(cancellation.Token);
        cancellation.Cancel();

        Assert.False(await answer.WaitAsync(TimeSpan.FromSeconds(5)));
    }

    [Fact]
    public async Task ResetResult_LetsTheSameModalAnswerAgain()
    {
        var info = await Show(service => service.ShowModal<InfoModal, InfoModalData>(new InfoModalData { ValidationButton = "OK" }));
        var question = await Show(service => service.ShowModal<BooleanQuestionModal, BooleanQuestionModalData>(new BooleanQuestionModalData { TrueButton = "Yes", FalseButton = "No" }));
        info.OnClickOk = () => { };
        question.OnClickTrue = () => { };
        question.OnClickFalse = () => { };

        // On the second pass each modal answers only after ResetResult, and the question is
        // answered false.
        foreach (var yes in new[] { true, false })
        {
            var infoAnswer = info.AwaitResult();
            Button("OK").Click();
            Assert.True(await infoAnswer);
            await info.ResetResult();

            var questionAnswer = question.AwaitResult();
            Button(yes ? "Yes" : "No").Click();
            Assert.Equal(yes, await questionAnswer);
            await question.ResetResult();
        }
    }
}
