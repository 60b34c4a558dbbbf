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
        _container = Render<ModalContainer>();
        _service = Services.GetRequiredService<IModalService>();
    }

    // Called on the renderer's dispatcher, as from a component's event handler.
    private Task<T> Show<T>(Func<IModalService, Task<T>> show) => _container.InvokeAsync(() => show(_service));

    private AngleSharp.Dom.IElement Button(string text) => _container.FindAll("button").Single(button => button.TextContent == text);

    private string Header => _container.Find(".solrotix-modal > div").TextContent;

    private void AssertNoModal() => Assert.Empty(_container.FindAll(".solrotix-modal"));

    [Fact]
    public async Task ShowInfo_ShowsTextAndAnswersTrueOnClick()
    {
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
        modal.OnClickOk = () => clicks++;

        Button("OK").Click();
        Assert.Equal(1, clicks);
        Assert.Equal("T", Header);

        modal.HeaderClass = "warning";
        await modal.Update();
        Assert.Equal("warning", _container.Find(".solrotix-modal > div").ClassName);
    }
}
