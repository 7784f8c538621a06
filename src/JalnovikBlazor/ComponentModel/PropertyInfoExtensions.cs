/*
 * Reads RenderDataGridAttribute from a property: its presence makes a grid column, and its flags
 * decide filtering and sorting.
 */
using System.Reflection;

namespace Jalnovik.JalnovikBlazor.ComponentModel;

public static class PropertyInfoExtensions
{
    public static bool ShouldRenderInDataGrid(this PropertyInfo property)
        => property.GetCustomAttribute<RenderDataGridAttribute>() is not null;

    /// <summary>
    /// Without the attribute the answer here is true, not false.
    /// </summary>
    public static bool IsFilterable(this PropertyInfo property)
        => property.GetCustomAttribute<RenderDataGridAttribute>()?.IsFilterable ?? true;

    public static bool IsSortable(this PropertyInfo property)
        => property.GetCustomAttribute<RenderDataGridAttribute>()?.IsSortable ?? true;
}
