/*
 * Runs the example app with interactive server rendering. IModalService must resolve to
 * ModalService, because ModalContainer casts it to that class.
 */
using Example.Components;
using Solrotix.Modals.Abstractions.Interfaces;
using Solrotix.Modals.Base;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddScoped<IModalService, ModalService>();

var app = builder.Build();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();
