/*
 * Renders a MudBlazor data grid for any item type, with one column per public property that passes
 * the grid's render check, plus caller-supplied custom columns and a per-row action column. At
 * initialization, reflection builds the column list once. The view model's LoadDataAsync then
 * fills the Items the grid binds to. Add, edit and remove clicks go through the view model's
 * commands before the matching EventCallback is raised, so a parent handler sees the view model
 * already updated. Saving and removal are exposed as public methods that a parent can call once
 * its own dialog or confirmation finishes.
 */
using System.ComponentModel.DataAnnotations;

using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Windows.Input;

using Blazing.Mvvm.Components;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

using MudBlazor;

using Jalnovik.AppComponent.DynamicDataGrid.Resources;
using Jalnovik.Blazor.BaseMvvmApps;
using Jalnovik.ComponentModel.Blazor;
using Jalnovik.JalnovikBlazor.ComponentModel;
using Jalnovik.JalnovikBlazor.Data;
using Jalnovik.JalnovikBlazor.Display;

namespace Jalnovik.AppComponent.DynamicDataGrid;

[ComponentStateParameters]
[CancellationParameters]
[InlineStyleParameters]
public class JalnovikDataGrid<T> : MvvmComponentBase<ListViewModelBase<T>>, ICancellationParameters, IComponentStateParameters, IInlineStyleParameters
{
    /// <summary>
    /// SVG path markup passed to MudIconButton's Icon parameter in RenderActions; the other two
    /// constants are used the same way, for the delete button and the empty-state add button.
    /// </summary>
    private const string EditIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M14.06 9.02l.92.92L5.92 19H5v-.92l9.06-9.06M17.66 3c-.25 0-.51.1-.7.29l-1.83 1.83 3.75 3.75 1.83-1.83c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.2-.2-.45-.29-.71-.29zm-3.6 3.19L3 17.25V21h3.75L17.81 9.94l-3.75-3.75z\"/>";
    private const string DeleteIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M16 9v10H8V9h8m-1.5-6h-5l-1 1H5v2h14V4h-3.5l-1-1zM18 7H6v12c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7z\"/>";
    private const string AddIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>";

    [Inject]
    private IStringLocalizer<SharedResource> Localizer { get; set; }

    [Parameter]
    public CancellationToken CancellationToken { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    // -----------------------------------------
    // Component Event Callbacks
    // -----------------------------------------

    [Parameter]
    public EventCallback<T?> OnEditButtonClick { get; set; }

    [Parameter]
    public EventCallback<T?> OnRemoveButtonClick { get; set; }

    [Parameter]
    public EventCallback<T?> OnAddButtonClick { get; set; }

    // -----------------------------------------
    // Component State Parameters
    // -----------------------------------------
    [Parameter]
    public bool IsLoading { get; set; }

    [Parameter]
    public bool FixedHeader { get; set; } = true;

    [Parameter]
    public bool Virtualize { get; set; } = true;

    [Parameter]
    public bool Hover { get; set; } = true;

    [Parameter]
    public bool Striped { get; set; } = true;

    [Parameter]
    public bool Dense { get; set; } = true;

    [Parameter]
    public bool Filterable { get; set; } = true;

    [Parameter]
    public int RowsPerPage { get; set; } = 50;

    [Parameter]
    public float ItemSize { get; set; } = 50;

    // -----------------------------------------
    // Inline Style Parameters
    // -----------------------------------------
    [Parameter]
    public string Width { get; set; }

    [Parameter]
    public string MaxWidth { get; set; } = "100%";

    [Parameter]
    public string MaxHeight { get; set; }

    [Parameter]
    public string Height { get; set; }

    [Parameter]
    public string Padding { get; set; }

    [Parameter]
    public string Margin { get; set; }

    // -----------------------------------------
    // Standard CSS Class Parameters
    // -----------------------------------------
    [Parameter]
    public string CssClasses { get; set; }


    /// <summary>
    /// Defaults to an empty array so RenderColumns can enumerate it when the parent supplies no
    /// custom columns.
    /// </summary>
    [Parameter]
    public IEnumerable<CustomColumnDescriptor<T>> CustomColumns { get; set; } = Array.Empty<CustomColumnDescriptor<T>>();
    /// <summary>
    /// One entry per reflected property, built in OnInitializedAsync. RenderColumns reads its name,
    /// title and filter and sort flags to build the default PropertyColumn.
    /// </summary>
    internal class GridColumnDescriptor
    {
        public string PropertyName { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public Func<T, object?> Getter { get; set; } = _ => null;
        public bool IsFilterable { get; set; } = true;
        public bool IsSortable { get; set; } = true;
    }
    /// <summary>
    /// Filled once during initialization and never cleared, so the column set is fixed for the
    /// component's lifetime and read again on every render.
    /// </summary>
    private readonly List<GridColumnDescriptor> gridColumns = new();

    protected override async Task OnInitializedAsync()
    {
        // Columns are added synchronously before the first await. The render Blazor performs while
        // LoadDataAsync is pending therefore already has headers and shows the loading state.
        IsLoading = true;
        // GetProperties() with no flags returns public instance and static properties.
        // ShouldRenderInDataGrid then decides which of them become columns, in reflection order.
        var properties = typeof(T).GetProperties();

        foreach (var prop in properties)
        {
            // Use ShouldRenderInDataGrid() to respect RenderDataGridAttribute
            if (!prop.ShouldRenderInDataGrid())
                continue;

            gridColumns.Add(new GridColumnDescriptor
            {
                PropertyName = prop.Name,
                Title = GetDisplayTitle(prop),
                Getter = item => prop.GetValue(item), // direct property getter
                IsFilterable = prop.IsFilterable(),
                IsSortable = prop.IsSortable()
            });
        }
        // Loads the view model's Items, which BuildRenderTree binds to the grid's Items parameter.
        // IsLoading is reset only after this completes.
        await ViewModel.LoadDataAsync(CancellationToken).ConfigureAwait(false);
        IsLoading = false;
    }

    /// <summary>
    /// Does nothing when no parent handler is bound. Otherwise StartAddCommand runs first, so the
    /// callback receives the EditingItem it prepared rather than an unset value.
    /// </summary>
    public async Task AddButtonClick()
    {
        if (OnAddButtonClick.HasDelegate)
        {
            ViewModel.StartAddCommand.Execute(null);
            await OnAddButtonClick.InvokeAsync(ViewModel.EditingItem).ConfigureAwait(false);
        }
    }
    /// <summary>
    /// Same order as AddButtonClick. The callback receives ViewModel.EditingItem after
    /// StartEditCommand has run for the row, not the row argument itself.
    /// </summary>
    private async Task EditButtonClick(T item)
    {
        if (OnEditButtonClick.HasDelegate)
        {
            ViewModel.StartEditCommand.Execute(item);
            await OnEditButtonClick.InvokeAsync(ViewModel.EditingItem).ConfigureAwait(false);
        }
    }
    /// <summary>
    /// Only notifies the parent with the row item and does not remove it. Removal through the view
    /// model happens when RemoveItem runs RemoveCommand.
    /// </summary>
    private async Task RemoveButtonClick(T item)
    {
        if (OnRemoveButtonClick.HasDelegate)
        {
            await OnRemoveButtonClick.InvokeAsync(item).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Runs the view model's SaveCommand on whatever EditingItem the add or edit command set up.
    /// </summary>
    public void DialogSubmit()
    {
        ViewModel.SaveCommand.Execute(null);
    }
    public void RemoveItem(T item)
    {
        ViewModel.RemoveCommand.Execute(item);
    }
    /// <summary>
    /// Emits a CSS declaration only for non-empty values, in a fixed order. For example, with the
    /// default MaxWidth "100%" and Height "400px", the result is "max-width:100%;height:400px;".
    /// With every value empty, it returns an empty string.
    /// </summary>
    public string GenerateInlineStyle()
    {
        var sb = new StringBuilder();
        if (!string.IsNullOrEmpty(MaxWidth)) sb.Append($"max-width:{MaxWidth};");
        if (!string.IsNullOrEmpty(Width)) sb.Append($"width:{Width};");
        if (!string.IsNullOrEmpty(MaxHeight)) sb.Append($"max-height:{MaxHeight};");
        if (!string.IsNullOrEmpty(Height)) sb.Append($"height:{Height};");
        if (!string.IsNullOrEmpty(Padding)) sb.Append($"padding:{Padding};");
        if (!string.IsNullOrEmpty(Margin)) sb.Append($"margin:{Margin};");
        return sb.ToString();
    }

    /// <summary>
    /// Sequence numbers are fixed literals so Blazor's diff can match each frame across renders.
    /// Height is passed both as the grid parameter and inside the Style string.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(0);
        builder.AddComponentParameter(1, "Class", "mb-3");
        builder.AddComponentParameter(2, "Variant", Variant.Filled);
        builder.AddComponentParameter(3, "Color", Color.Primary);
        builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AddButtonClick));
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(content => content.AddContent(6, "Add")));
        builder.CloseComponent();

        builder.OpenComponent<MudDataGrid<T>>(7);
        builder.AddComponentParameter(8, "Loading", IsLoading);
        builder.AddComponentParameter(9, "Items", ViewModel.Items);
        builder.AddComponentParameter(10, "FixedHeader", FixedHeader);
        builder.AddComponentParameter(11, "Virtualize", Virtualize);
        builder.AddComponentParameter(12, "Hover", Hover);
        builder.AddComponentParameter(13, "Striped", Striped);
        builder.AddComponentParameter(14, "Dense", Dense);
        builder.AddComponentParameter(15, "Filterable", Filterable);
        builder.AddComponentParameter(16, "SortMode", SortMode.Single);
        builder.AddComponentParameter(17, "RowsPerPage", RowsPerPage);
        builder.AddComponentParameter(18, "ItemSize", ItemSize);
        builder.AddComponentParameter(19, "Height", Height);
        builder.AddComponentParameter(20, "Columns", (RenderFragment)RenderColumns);
        builder.AddComponentParameter(21, "RowLoadingContent", (RenderFragment)RenderRowLoadingContent);
        builder.AddComponentParameter(22, "NoRecordsContent", (RenderFragment)RenderNoRecordsContent);
        builder.AddComponentParameter(23, "PagerContent", (RenderFragment)RenderPagerContent);
        builder.AddComponentParameter(24, "Style", GenerateInlineStyle());
        builder.AddComponentParameter(25, "Class", CssClasses);
        builder.CloseComponent();
    }

    /// <summary>
    /// Column order is reflected properties first, each possibly overridden, then custom columns
    /// that match no property, then the Action column, and finally any ChildContent columns.
    /// </summary>
    private void RenderColumns(RenderTreeBuilder builder)
    {
        foreach (var col in gridColumns)
        {
            // Matching uses exact, case-sensitive string equality. If several descriptors share a
            // name, only the first one is used for the replacement.
            var custom = CustomColumns.FirstOrDefault(x => x.PropertyName == col.PropertyName);
            // An empty reflected title falls back to the property name. An empty custom title then
            // falls back to this value.
            var defaultTitle = string.IsNullOrEmpty(col.Title) ? col.PropertyName : col.Title;

            if (custom != null)
            {
                // Even when overridden, the column stays a PropertyColumn bound to the same
                // property, so sorting and filtering still work on the property's value.
                builder.OpenComponent<PropertyColumn<T, object>>(30);
                builder.AddComponentParameter(31, "Property", CreatePropertyExpression(col.PropertyName));
                builder.AddComponentParameter(32, "Title", string.IsNullOrEmpty(custom.Title) ? defaultTitle : custom.Title);
                builder.AddComponentParameter(33, "Filterable", custom.IsFilterable);
                builder.AddComponentParameter(34, "Sortable", custom.IsSortable);
                // The template is called with the row's item each time the cell renders. Without a
                // template, the cell shows the property's value as usual.
                builder.AddComponentParameter(35, "CellTemplate", custom.Template is null ? null : (RenderFragment<CellContext<T>>)(context => cell => cell.AddContent(36, custom.Template(context.Item))));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<PropertyColumn<T, object>>(40);
                builder.AddComponentParameter(41, "Property", CreatePropertyExpression(col.PropertyName));
                builder.AddComponentParameter(42, "Title", defaultTitle);
                builder.AddComponentParameter(43, "Filterable", col.IsFilterable);
                builder.AddComponentParameter(44, "Sortable", col.IsSortable);
                builder.CloseComponent();
            }
        }

        // Descriptors whose PropertyName matches no reflected column, including a null name,
        // become template-only columns. They use the title as given, with no fallback.
        foreach (var custom in CustomColumns.Where(c => gridColumns.All(g => g.PropertyName != c.PropertyName)))
        {
            builder.OpenComponent<TemplateColumn<T>>(50);
            builder.AddComponentParameter(51, "Title", custom.Title);
            builder.AddComponentParameter(52, "Filterable", custom.IsFilterable);
            builder.AddComponentParameter(53, "Sortable", custom.IsSortable);
            // The descriptor's Template is invoked with the row item for every rendered cell.
            builder.AddComponentParameter(54, "CellTemplate", custom.Template is null ? null : (RenderFragment<CellContext<T>>)(context => cell => cell.AddContent(55, custom.Template(context.Item))));
            builder.CloseComponent();
        }

        // Added after all data columns, so edit and delete buttons always sit in the last
        // generated column.
        builder.OpenComponent<TemplateColumn<T>>(60);
        builder.AddComponentParameter(61, "Title", "Action");
        builder.AddComponentParameter(62, "CellTemplate", (RenderFragment<CellContext<T>>)(context => RenderActions(context.Item)));
        builder.CloseComponent();

        // ChildContent is placed inside the Columns fragment, so any columns the parent declares
        // there render after the Action column.
        builder.AddContent(63, ChildContent);
    }

    /// <summary>
    /// Returns a fragment that closes over the row item. Each row's buttons therefore invoke
    /// EditButtonClick or RemoveButtonClick for their own item.
    /// </summary>
    private RenderFragment RenderActions(T item) => builder =>
    {
        builder.OpenComponent<MudStack>(70);
        builder.AddComponentParameter(71, "Row", true);
        builder.AddComponentParameter(72, "ChildContent", (RenderFragment)(buttons =>
        {
            buttons.OpenComponent<MudIconButton>(73);
            buttons.AddComponentParameter(74, "Size", Size.Small);
            buttons.AddComponentParameter(75, "Icon", EditIcon);
            buttons.AddComponentParameter(76, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditButtonClick(item)));
            buttons.CloseComponent();

            buttons.OpenComponent<MudIconButton>(77);
            buttons.AddComponentParameter(78, "Size", Size.Small);
            buttons.AddComponentParameter(79, "Icon", DeleteIcon);
            buttons.AddComponentParameter(80, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveButtonClick(item)));
            buttons.CloseComponent();
        }));
        builder.CloseComponent();
    };

    private void RenderRowLoadingContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(90, "tr");
        builder.AddAttribute(91, "class", "mud-table-row");
        builder.OpenElement(92, "td");
        builder.AddAttribute(93, "class", "mud-table-cell");
        // A large colspan lets the single skeleton cell stretch across the row whatever number of
        // columns the grid ends up with.
        builder.AddAttribute(94, "colspan", "1000");
        builder.OpenComponent<MudSkeleton>(95);
        builder.AddComponentParameter(96, "Animation", Animation.Wave);
        builder.AddComponentParameter(97, "SkeletonType", SkeletonType.Text);
        builder.AddComponentParameter(98, "Width", "100%");
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// While loading, the no-records slot shows a 20×3 table skeleton instead of the empty-state
    /// prompt. An empty Items list during the load therefore does not flash the "add" message.
    /// </summary>
    private void RenderNoRecordsContent(RenderTreeBuilder builder)
    {
        if (!IsLoading)
        {
            builder.OpenComponent<DataEmptyState>(100);
            builder.AddComponentParameter(101, "Image", "images/notfound.svg");
            builder.AddComponentParameter(102, "Title", Localizer[SharedResource.Data_Empty_Title_Add].Value);
            // The localized body is wrapped in MarkupString, so any HTML in the resource text is
            // rendered as markup rather than escaped.
            builder.AddComponentParameter(103, "Body", new MarkupString(Localizer[SharedResource.Data_Empty_Body_Add].ToString()));
            builder.AddComponentParameter(104, "PrimaryButtonLabel", Localizer[SharedResource.Data_Empty_PrimaryButtonLabel_Add].Value);
            builder.AddComponentParameter(105, "PrimaryButtonIcon", AddIcon);
            // The empty-state button reuses AddButtonClick, so it follows the same
            // command-then-callback order as the toolbar Add button.
            builder.AddComponentParameter(109, "PrimaryButtonClick", EventCallback.Factory.Create(this, AddButtonClick));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<TableLoadingSkeleton>(106);
            builder.AddComponentParameter(107, "Row", 20);
            builder.AddComponentParameter(108, "Col", 3);
            builder.CloseComponent();
        }
    }

    private void RenderPagerContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDataGridPager<T>>(110);
        builder.CloseComponent();
    }

    /// <summary>
    /// Title precedence is the RenderDataGridAttribute CustomHeaderLabel, then the Display Name,
    /// then the property name. Whitespace-only labels are skipped at each step.
    /// </summary>
    private static string GetDisplayTitle(PropertyInfo prop)
    {
        // 1. Check for RenderDataGridAttribute.CustomHeaderLabel
        var renderAttr = prop.GetCustomAttribute<RenderDataGridAttribute>();
        if (!string.IsNullOrWhiteSpace(renderAttr?.CustomHeaderLabel))
            return renderAttr.CustomHeaderLabel;

        // 2. Fall back to [Display(Name = ...)] if present
        var displayAttr = prop.GetCustomAttribute<DisplayAttribute>();
        if (displayAttr != null && !string.IsNullOrWhiteSpace(displayAttr.Name))
        {
            // Try resource-based localization first
            if (displayAttr.ResourceType != null)
            {
                // Display Name is treated as the name of a static property on ResourceType. For
                // example, Name "Price" with a resource class whose static Price returns "Cost"
                // yields "Cost". If there is no such property or its value is blank, "Price"
                // itself is used.
                var resource = displayAttr.ResourceType
                    .GetProperty(displayAttr.Name, BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic);
                if (resource != null)
                {
                    var value = resource.GetValue(null)?.ToString();
                    if (!string.IsNullOrWhiteSpace(value))
                        return value;
                }
            }

            // Use plain Name
            return displayAttr.Name;
        }

        // 3. Final fallback: property name
        return prop.Name;
    }

    /// <summary>
    /// Builds x =&gt; (object)x.PropertyName for PropertyColumn. The Convert step boxes value-type
    /// properties so every column can share the object value type. Expression.Property throws
    /// ArgumentException if T has no property of that name; the names used here come from the
    /// reflected columns.
    /// </summary>
    private static Expression<Func<T, object>> CreatePropertyExpression(string propertyName)
    {
        var param = Expression.Parameter(typeof(T), "x");
        var prop = Expression.Property(param, propertyName);
        var convert = Expression.Convert(prop, typeof(object));
        return Expression.Lambda<Func<T, object>>(convert, param);
    }
}

/// <summary>
/// Set PropertyName to the exact name of a property on T to replace that column. Any other name
/// adds an extra template column. Template receives the row item and is called for every rendered
/// cell. With no Template, a replaced column shows the property's value and an extra column's cells
/// stay empty.
/// </summary>
public class CustomColumnDescriptor<T>
{
    /// <summary>
    /// Compared with exact string equality against reflected property names in RenderColumns.
    /// Leaving it null makes the descriptor an extra template column.
    /// </summary>
    public string PropertyName { get; set; } = null;
    public string Title { get; set; } = null;
    public RenderFragment<T> Template { get; set; } = null;
    /// <summary>
    /// Used for both replaced and extra columns and, when a property is replaced, takes the place
    /// of the reflected IsFilterable and IsSortable flags.
    /// </summary>
    public bool IsFilterable { get; set; } = true;
    public bool IsSortable { get; set; } = true;
}
