#pragma warning disable 1591
namespace Jalnovik.AppComponent.DynamicDataGrid {
    using Microsoft.AspNetCore.Components;
    using Jalnovik.JalnovikBlazor.Display;
    public partial class AnnouncementMarkdown : AnnouncementText
    {
        protected override void OnInitialized()
        {
            ContentType = Jalnovik.JalnovikBlazor.Display.ContentType.Markdown;
        }
    }
}
#pragma warning restore 1591
