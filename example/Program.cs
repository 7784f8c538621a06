/*
 * Starts the example app with interactive server components, MudBlazor and localization, and
 * registers the announcement view model under its base type so that components injecting that base
 * receive it.
 */
using Jalnovik.AppComponent.DynamicDataGrid.Models;
using Jalnovik.Blazor.BaseMvvmApps;
using Jalnovik.Blazor.WebStorages;
using Jalnovik.Example;
using Jalnovik.Example.Components;
using MudBlazor.Services;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddMudServices();
builder.Services.AddLocalization();
// A missing AnnouncementService setting makes new Uri throw when the HttpClient is resolved.
builder.Services.AddScoped(_ => new HttpClient { BaseAddress = new Uri(builder.Configuration["AnnouncementService"]!) });
builder.Services.AddScoped<ICookieStorage, CookieStorage>();
builder.Services.AddScoped<ListViewModelBase<Announcement>, AnnouncementListViewModel>();

var app = builder.Build();

app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();

app.Run();
