using Microsoft.AspNetCore.Components;

namespace Jalnovik.Blazor.BaseWidgets;

/// <summary>
/// Base of the library's widgets that stand for one HTML element, identified by Id.
/// </summary>
public abstract class HtmlCustomElementComponentBase : ComponentBase
{
    [Parameter]
    public string? Id { get; set; }
}
