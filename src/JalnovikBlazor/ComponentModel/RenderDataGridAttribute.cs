namespace Jalnovik.JalnovikBlazor.ComponentModel;

/// <summary>
/// Shows the property as a column of a data grid. The column is filterable and sortable unless
/// this says otherwise.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class RenderDataGridAttribute : Attribute
{
    /// <summary>
    /// Column title used before the property's Display name.
    /// </summary>
    public string? CustomHeaderLabel { get; set; }
    public bool IsFilterable { get; set; } = true;
    public bool IsSortable { get; set; } = true;
}
