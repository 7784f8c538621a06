#pragma warning disable 1591
namespace Jalnovik.AppComponent.DynamicDataGrid {
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using MudBlazor;
    using Jalnovik.Blazor.BaseWidgets;
    using Jalnovik.Blazor.WebStorages;
    using Jalnovik.JalnovikBlazor.Display;
    [global::Jalnovik.ComponentModel.Blazor.UIThemeParameters]
    [global::Jalnovik.ComponentModel.Blazor.CultureParameters]
    public partial class AnnouncementText : Jalnovik.Blazor.BaseWidgets.HtmlCustomElementComponentBase, Jalnovik.ComponentModel.Blazor.ICultureParameters, Jalnovik.ComponentModel.Blazor.IUIThemeParameters
    {
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private IDialogService DialogService { get; set; } = default!;
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private ICookieStorage CookieStorage { get; set; } = default!;
        /// <summary>
        /// Image string.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()]
        public Uri? Image { get; set; }

        /// <summary>
        /// Class Image css.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()]
        public String? ClassImage { get; set; } = "mx-6";

        /// <summary>
        /// Title of Dialog
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()]
        public String Title { get; set; } = string.Empty;

        /// <summary>
        /// Content of Dialog
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()]
        public String Content { get; set; } = string.Empty;

        /// <summary>
        /// Close button label
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()]
        public string? CloseButtonLabel { get; set; } = "Close";

        /// <summary>
        /// Don't remembered checkbox label.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()]
        public string? RememberedLabel { get; set; } = "Don't show again";

        /// <summary>
        /// Max width of Dialog
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()]
        public MaxWidth DialogMaxWidth { get; set; } = MaxWidth.Large;

        /// <summary>
        /// Content Type of markdown.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()]
        public ContentType ContentType { get; set; } = Jalnovik.JalnovikBlazor.Display.ContentType.Text;

        /// <summary>
        /// Is Header and Footer Fixed.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()]
        public Boolean HeaderFooterFixed { get; set; } = false;

        /// <summary>
        /// Disable Header Dialog.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()]
        public Boolean NoHeader { get; set; } = false;

        /// <summary>
        /// Is Full Screen Mode.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()]
        public Boolean FullScreen { get; set; } = false;

        /// <summary>
        /// Is remembered closed
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()]
        public Boolean IsRemembered { get; set; } = false;

        /// <summary>
        /// Cookie Name
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()]
        public String CookieName { get; set; } = "DoNotShowAnnouncement";

        /// <summary>
        /// Display the close button.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()]
        public Boolean IsDisplayCloseButton { get; set; } = false;

        /// <summary>
        /// Display checkbox don't show again
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()]
        public Boolean IsDisplayRememberedCheckbox { get; set; } = false;

        /// <summary>
        /// Global culture
        /// </summary>
        public System.Globalization.CultureInfo DefaultCulture { get; set; } = new System.Globalization.CultureInfo("en-US");
        /// <summary>
        /// Dark raw must be implement on the final user. Ex: theme.palet.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.ParameterAttribute()]
        public Boolean IsDarkTheme { get; set; } = false;

        private bool IsRTL => DefaultCulture.TextInfo.IsRightToLeft;

        private bool isDialogRequested;

        protected override async Task OnParametersSetAsync()
        {
            // The dialog is opened once. Later parameter sets from the parent do not open it again.
            if (isDialogRequested)
            {
                return;
            }
            isDialogRequested = true;
            var cookie = await CookieStorage.GetItemAsync<string>(CookieName).ConfigureAwait(false);
            if (!string.Equals(cookie, true.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                await OpenDialog().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Opens the announcement dialog.
        /// </summary>
        public async Task OpenDialog()
        {
            var dialogOptions = new DialogOptions
            {
                MaxWidth = DialogMaxWidth,
                FullWidth = true,
                BackdropClick = true,
                CloseOnEscapeKey = true,
                FullScreen = FullScreen,
                CloseButton = IsDisplayCloseButton,
                NoHeader = string.IsNullOrEmpty(Title) || NoHeader
            };
            await DialogService.Announcement(Id, Title, Content, DialogMaxWidth, Image, ContentType, ClassImage,
                EventCallback.Factory.Create<bool>(this, OnRememberChanged), CloseButtonLabel, RememberedLabel,
                IsDisplayRememberedCheckbox, HeaderFooterFixed, dialogOptions).ConfigureAwait(false);
        }

        private async Task OnRememberChanged(bool rememberChecked)
        {
            if (rememberChecked)
            {
                var cookie = new CookieOptions
                {
                    Secure = true,
                    SameSite = "Strict",
                    HttpOnly = false,
                    ExpiresAt = DateTime.Now.AddYears(1)
                };
                await CookieStorage.SetItemAsync<string>(CookieName, true.ToString(), cookie).ConfigureAwait(false);
            }
            else
            {
                await CookieStorage.RemoveItemAsync(CookieName).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Sets the default culture, falling back to en-US when the culture is unknown.
        /// </summary>
        public void SetDefaultCulture(string culture)
        {
            System.Globalization.CultureInfo cultureInfo;
            try
            {
                cultureInfo = System.Globalization.CultureInfo.GetCultureInfo(culture, predefinedOnly: true);
            }
            catch (System.Globalization.CultureNotFoundException)
            {
                cultureInfo = System.Globalization.CultureInfo.GetCultureInfo("en-US");
            }
            if (!Equals(DefaultCulture, cultureInfo))
            {
                DefaultCulture = cultureInfo;
            }
        }
    }
}
#pragma warning restore 1591
