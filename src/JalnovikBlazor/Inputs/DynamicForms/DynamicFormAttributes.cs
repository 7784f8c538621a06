namespace Jalnovik.JalnovikBlazor.Inputs.DynamicForms;

/// <summary>
/// Markers that tell the dynamic form renderer how to show a model and its properties. They carry
/// no behaviour of their own.
/// </summary>
public sealed class RenderObjectAttribute : Attribute;

public sealed class RenderValidationSummaryAttribute : Attribute;

public sealed class RenderDataAnnotationsValidatorAttribute : Attribute;

/// <summary>
/// Renders a nested object as its own form section.
/// </summary>
public sealed class SRichRenderFormAttribute : Attribute;

public sealed class RenderSRichSwitchAttribute : Attribute;

public sealed class RenderSRichTextFieldAttribute : Attribute;

public sealed class RenderSRichSelectAttribute : Attribute;

/// <summary>
/// One option of a RenderSRichSelect property; a property carries one attribute per option.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
public sealed class RenderSRichSelectItemAttribute(string label, string value) : Attribute
{
    public string Label { get; } = label;
    public string Value { get; } = value;
    public string? Icon { get; set; }
}
