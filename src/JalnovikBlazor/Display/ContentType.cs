namespace Jalnovik.JalnovikBlazor.Display;

/// <summary>
/// How a dialog's content text is shown.
/// </summary>
public enum ContentType
{
    Text,
    Markdown
}
