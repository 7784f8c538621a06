#pragma warning disable 1591
namespace Jalnovik.AppComponent.DynamicDataGrid {
    using System;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Net.Http.Json;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using Jalnovik.AppComponent.DynamicDataGrid.Models;

    public partial class AnnouncementApi : AnnouncementText
    {
        private Announcement announcement = default!;

        [global::Microsoft.AspNetCore.Components.InjectAttribute] private HttpClient Http { get; set; } = default!;
        /// <summary>
        /// RequestUri parameter.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()]
        [global::Microsoft.AspNetCore.Components.EditorRequiredAttribute()]
        public Uri RequestUri { get; set; } = default!;

        /// <summary>
        /// ApiKey parameter.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()]
        [global::Microsoft.AspNetCore.Components.EditorRequiredAttribute()]
        public Uri ApiKey { get; set; } = default!;

        protected override async Task OnInitializedAsync()
        {
            Http.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue { NoCache = true };
            announcement = (await Http.GetFromJsonAsync<Announcement>(RequestUri).ConfigureAwait(false))!;
            Title = announcement.Title;
            Content = announcement.ContentMarkdown;
            FullScreen = announcement.AnnouncementExperience.FullScreen;
            IsDisplayCloseButton = announcement.AnnouncementExperience.CloseButton;
            CloseButtonLabel = announcement.AnnouncementExperience.CloseButtonLabel;
            IsDisplayRememberedCheckbox = announcement.AnnouncementExperience.RememberedCheckbox;
            RememberedLabel = announcement.AnnouncementExperience.RememberedCheckboxLabel;
            if (!string.IsNullOrEmpty(announcement.Image))
            {
                Image = new Uri(announcement.Image);
            }
            ContentType = Jalnovik.JalnovikBlazor.Display.ContentType.Markdown;
        }
    }
}
#pragma warning restore 1591
