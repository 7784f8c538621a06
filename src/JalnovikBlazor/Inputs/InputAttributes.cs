namespace Jalnovik.JalnovikBlazor.Inputs;

/// <summary>
/// Markers that choose the MudBlazor input used for a property in a generated form.
/// </summary>
public sealed class RenderMudTextFieldAttribute : Attribute;

public sealed class RenderMudTextFieldMarkdownAttribute : Attribute;

public sealed class RenderMudUploadImageFieldAttribute<TFile> : Attribute
{
    public string? AcceptFileType { get; set; }
}

public sealed class RenderMudDateTimeOffsetRangePickerAttribute : Attribute
{
    public string? Label { get; set; }
    public bool ShowTimeZoneSelector { get; set; }
}

/// <summary>
/// A period between two points in time, edited by the range picker.
/// </summary>
public record DateTimeOffsetRange
{
    public DateTimeOffset Start { get; set; }
    public DateTimeOffset End { get; set; }
}
