namespace Jalnovik.ComponentModel.Blazor;

/// <summary>
/// Marks a component as offering one group of common parameters. The component declares the
/// parameters itself; the attribute and its interface only name the group.
/// </summary>
public sealed class ComponentStateParametersAttribute : Attribute;

public sealed class CancellationParametersAttribute : Attribute;

public sealed class InlineStyleParametersAttribute : Attribute;

public sealed class UIThemeParametersAttribute : Attribute;

public sealed class CultureParametersAttribute : Attribute;

public interface IComponentStateParameters;

public interface ICancellationParameters;

public interface IInlineStyleParameters;

public interface IUIThemeParameters;

public interface ICultureParameters;
