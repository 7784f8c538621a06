/*
 * Opens an AnnouncementDialog through MudBlazor's dialog service, passing the announcement's
 * fields as the dialog's parameters.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Jalnovik.JalnovikBlazor.Display;

public static class DialogServiceExtensions
{
    /// <summary>
    /// Shows an announcement in an AnnouncementDialog. Without options, the dialog is as wide as
    /// maxWidth allows.
    /// </summary>
    public static Task<IDialogReference> Announcement(this IDialogService dialogService, string? id, string title,
        string content, MaxWidth maxWidth, Uri? image, ContentType contentType, string? classImage,
        EventCallback<bool> onRememberChanged, string? closeButtonLabel, string? rememberedLabel,
        bool isDisplayRememberedCheckbox, bool headerFooterFixed, DialogOptions? options = null)
    {
        // Title is left out here because ShowAsync takes it as the dialog title; each lambda binds
        // its value to the dialog property of that name.
        var parameters = new DialogParameters<AnnouncementDialog>
        {
            { x => x.Id, id },
            { x => x.Content, content },
            { x => x.Image, image },
            { x => x.ContentType, contentType },
            { x => x.ClassImage, classImage },
            { x => x.OnRememberChanged, onRememberChanged },
            { x => x.CloseButtonLabel, closeButtonLabel },
            { x => x.RememberedLabel, rememberedLabel },
            { x => x.IsDisplayRememberedCheckbox, isDisplayRememberedCheckbox },
            { x => x.HeaderFooterFixed, headerFooterFixed },
        };
        // Passed options are used whole, so maxWidth counts only without them: options with
        // MaxWidth.Small and maxWidth Large give a small dialog.
        return dialogService.ShowAsync<AnnouncementDialog>(title, parameters, options ?? new DialogOptions { MaxWidth = maxWidth });
    }
}
