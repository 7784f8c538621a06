/*
 * Renders the announcement components with bUnit beside a MudDialogProvider and checks the dialog
 * they open: its title, encoded or Markdown content, image, and close and remember controls.
 * Cookie calls reach a set-up JavaScript module, so a test can feed the result of get and verify
 * the set and remove calls. The API case puts an HttpClient with a fake handler into the services.
 * Each test gets its own BunitContext, configured in InitializeAsync and disposed in DisposeAsync.
 */
using System.Net;
using System.Text;
using System.Text.Json;
using Bunit;
using Jalnovik.AppComponent.DynamicDataGrid;
using Jalnovik.AppComponent.DynamicDataGrid.Models;
using Jalnovik.Blazor.WebStorages;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using MudBlazor.Services;

namespace Jalnovik.Tests;

public class AnnouncementTests : IAsyncLifetime
{
    private readonly BunitContext context = new();
    private BunitJSModuleInterop cookies = null!;

    public Task InitializeAsync()
    {
        // Loose mode answers JavaScript calls that were not set up with default values instead of
        // throwing, so get returns null and the dialog shows unless a test sets a cookie.
        context.JSInterop.Mode = JSRuntimeMode.Loose;
        // The path matches the import in CookieStorage, so its get, set and remove calls are
        // recorded here and can be verified.
        cookies = context.JSInterop.SetupModule("./_content/Jalnovik/cookieStorage.js");
        context.Services.AddMudServices();
        context.Services.AddScoped<ICookieStorage, CookieStorage>();
        return Task.CompletedTask;
    }

    public Task DisposeAsync() => context.DisposeAsync().AsTask();

    /// <summary>
    /// Answers every request with status 200 and the given JSON, and keeps the URI of the last
    /// request for the test to check.
    /// </summary>
    private sealed class AnnouncementService(string json) : HttpMessageHandler
    {
        public Uri? RequestUri { get; private set; }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            RequestUri = request.RequestUri;
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(json, Encoding.UTF8, "application/json")
            });
        }
    }

    [Fact]
    public void Text_announcement_shows_a_dialog_with_title_text_image_and_close_button()
    {
        // The provider is rendered first because the dialog appears in its markup, not in the
        // announcement component's.
        var dialogs = context.Render<MudDialogProvider>();

        var announcement = context.Render<AnnouncementText>(p => p
            .Add(x => x.Id, "notice")
            .Add(x => x.Title, "Maintenance")
            .Add(x => x.Content, "Down <b>tonight</b>")
            .Add(x => x.Image, new Uri("http://localhost/images/notice.png"))
            .Add(x => x.CloseButtonLabel, "Got it")
            .Add(x => x.IsDisplayCloseButton, true));

        // The dialog opens after the component renders, so the first check waits for it; the later
        // checks run on the same open dialog.
        dialogs.WaitForAssertion(() => Assert.Equal("Maintenance", dialogs.Find(".mud-dialog-title").TextContent.Trim()));
        Assert.NotNull(dialogs.Find("#notice"));
        // Text content is HTML-encoded, so the b tags arrive as visible text and not as bold
        // markup.
        Assert.Contains("Down &lt;b&gt;tonight&lt;/b&gt;", dialogs.Find(".mud-dialog-content").InnerHtml);
        var image = dialogs.Find(".mud-dialog-content img");
        Assert.Equal("http://localhost/images/notice.png", image.GetAttribute("src"));
        // No ClassImage is given, so mx-6 is the class the image receives by default.
        Assert.Contains("mx-6", image.ClassList);
        Assert.NotNull(dialogs.Find(".mud-dialog-title .mud-button-close"));
        Assert.Equal("Got it", dialogs.Find(".mud-dialog-actions button").TextContent.Trim());
        // No checkbox is rendered because IsDisplayRememberedCheckbox is not set.
        Assert.Empty(dialogs.FindAll("input[type=checkbox]"));

        // Rendering again with the same title must not open a second dialog.
        announcement.Render(p => p.Add(x => x.Title, "Maintenance"));
        Assert.Single(dialogs.FindAll(".mud-dialog"));
    }

    [Fact]
    public void Text_announcement_without_a_title_has_no_header()
    {
        var dialogs = context.Render<MudDialogProvider>();

        context.Render<AnnouncementText>(p => p.Add(x => x.Content, "No title"));

        // Without a title the dialog still shows its content, but without a title element.
        dialogs.WaitForAssertion(() => Assert.Contains("No title", dialogs.Markup));
        Assert.Empty(dialogs.FindAll(".mud-dialog-title"));
    }

    [Fact]
    public void Remembered_cookie_keeps_the_dialog_closed()
    {
        // The module answers get with the JSON text of the string True, which CookieStorage
        // deserializes before the component reads it.
        cookies.Setup<string?>("get", "SeenNotice").SetResult("\"True\"");
        var dialogs = context.Render<MudDialogProvider>();

        context.Render<AnnouncementText>(p => p.Add(x => x.Title, "Maintenance").Add(x => x.CookieName, "SeenNotice"));

        // With the remembered cookie present, no dialog opens at all.
        Assert.Empty(dialogs.FindAll(".mud-dialog"));
    }

    [Fact]
    public void Ticking_dont_show_again_stores_the_cookie_and_unticking_removes_it()
    {
        var dialogs = context.Render<MudDialogProvider>();
        context.Render<AnnouncementText>(p => p
            .Add(x => x.Title, "Maintenance")
            .Add(x => x.RememberedLabel, "Hide it")
            .Add(x => x.IsDisplayRememberedCheckbox, true));
        dialogs.WaitForAssertion(() => Assert.Contains("Hide it", dialogs.Find(".mud-dialog-actions").TextContent));

        // Ticking the box raises the remember callback, which writes the cookie.
        dialogs.Find("input[type=checkbox]").Change(true);

        var set = cookies.VerifyInvoke("set");
        // No CookieName was given, so DoNotShowAnnouncement is the name used.
        Assert.Equal("DoNotShowAnnouncement", set.Arguments[0]);
        Assert.Equal("\"True\"", set.Arguments[1]);
        // The options travel to the module as a CookieOptions object; here they carry no domain
        // and an expiry over 360 days ahead.
        var options = Assert.IsType<CookieOptions>(set.Arguments[2]);
        Assert.Null(options.Domain);
        Assert.True(options.ExpiresAt > DateTimeOffset.Now.AddDays(360));

        dialogs.Find("input[type=checkbox]").Change(false);

        // Unticking removes the cookie under the same name instead of writing False.
        Assert.Equal("DoNotShowAnnouncement", cookies.VerifyInvoke("remove").Arguments[0]);
    }

    [Fact]
    public void Markdown_announcement_renders_its_content_as_html()
    {
        var dialogs = context.Render<MudDialogProvider>();

        context.Render<AnnouncementMarkdown>(p => p.Add(x => x.Title, "News").Add(x => x.Content, "Read **this** first"));

        // Markdown content is converted, so the bold stars become a strong element inside a
        // paragraph.
        dialogs.WaitForAssertion(() => Assert.Contains("<p>Read <strong>this</strong> first</p>", dialogs.Find(".mud-dialog-content").InnerHtml));
    }

    [Fact]
    public void Api_announcement_shows_what_the_service_returned_for_the_uri()
    {
        var announcement = new Announcement
        {
            Title = "From the service",
            ContentMarkdown = "*new* features",
            Image = "http://localhost/images/news.png",
            AnnouncementExperience = new() { CloseButtonLabel = "Understood", RememberedCheckbox = true, RememberedCheckboxLabel = "Never again" },
        };
        // The service answers with this announcement as JSON, whatever URI is requested.
        var service = new AnnouncementService(JsonSerializer.Serialize(announcement));
        // A singleton HttpClient here means any HttpClient taken from the services sends through
        // the fake handler.
        context.Services.AddSingleton(new HttpClient(service));
        var dialogs = context.Render<MudDialogProvider>();

        context.Render<AnnouncementApi>(p => p.Add(x => x.RequestUri, new Uri("http://localhost:5080/announcements/7")));

        dialogs.WaitForAssertion(() => Assert.Equal("From the service", dialogs.Find(".mud-dialog-title").TextContent.Trim()));
        // The request goes to the RequestUri parameter unchanged.
        Assert.Equal(new Uri("http://localhost:5080/announcements/7"), service.RequestUri);
        var content = dialogs.Find(".mud-dialog-content");
        Assert.Contains("<em>new</em> features", content.InnerHtml);
        // The image, the checkbox label and the close label all come from the returned JSON,
        // including the nested AnnouncementExperience.
        Assert.Equal("http://localhost/images/news.png", content.QuerySelector("img")!.GetAttribute("src"));
        Assert.Contains("Never again", dialogs.Find(".mud-dialog-actions").TextContent);
        Assert.Equal("Understood", dialogs.Find(".mud-dialog-actions button").TextContent.Trim());
    }

    [Fact]
    public void Default_culture_is_the_named_one_or_en_US_when_the_name_is_unknown()
    {
        var announcement = new AnnouncementText();

        // A known culture name is kept as it is; an unknown one falls back to en-US.
        announcement.SetDefaultCulture("ar-SA");
        Assert.Equal("ar-SA", announcement.DefaultCulture.Name);

        announcement.SetDefaultCulture("xx-unknown");
        Assert.Equal("en-US", announcement.DefaultCulture.Name);
    }
}
