/*
 * Renders JalnovikDataGrid over a view model registered in the services and checks its columns,
 * rows, loading and empty states, add, edit and remove flows, and inline style. A test view model
 * waits on a TaskCompletionSource before filling Items, so a test decides when loading ends.
 * Column titles and row titles are read from the markup with two helpers. Add and edit pass an
 * item to the test's handler, the test changes it, and DialogSubmit is called to store it.
 */
using System.ComponentModel.DataAnnotations;
using Bunit;
using Jalnovik.AppComponent.DynamicDataGrid;
using Jalnovik.AppComponent.DynamicDataGrid.Models;
using Jalnovik.Blazor.BaseMvvmApps;
using Jalnovik.JalnovikBlazor.ComponentModel;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;

namespace Jalnovik.Tests;

public class DataGridTests : IAsyncLifetime
{
    private readonly BunitContext context = new();

    /// <summary>
    /// LoadDataAsync blocks until Loaded completes, then replaces Items with the given items, which
    /// shows the rows.
    /// </summary>
    private sealed class TestListViewModel<T>(params T[] items) : ListViewModelBase<T>
    {
        public TaskCompletionSource Loaded { get; } = new();

        public override async Task LoadDataAsync(CancellationToken cancellationToken)
        {
            await Loaded.Task;
            Items = new(items);
        }
    }

    public record TitledRow
    {
        [RenderDataGrid(CustomHeaderLabel = "Custom label")]
        [Display(Name = "Ignored")]
        public string? Labelled { get; set; }

        [RenderDataGrid]
        [Display(Name = "Plain name")]
        public string? Named { get; set; }

        [RenderDataGrid]
        public string? Bare { get; set; }

        public string? Hidden { get; set; }
    }

    public Task InitializeAsync()
    {
        context.JSInterop.Mode = JSRuntimeMode.Loose;
        context.Services.AddMudServices();
        context.Services.AddLocalization();
        return Task.CompletedTask;
    }

    public Task DisposeAsync() => context.DisposeAsync().AsTask();

    /// <summary>
    /// Completes loading before the grid is rendered and registers the view model as the list base
    /// type the grid asks the services for.
    /// </summary>
    private TestListViewModel<T> Loaded<T>(params T[] items)
    {
        var viewModel = new TestListViewModel<T>(items);
        viewModel.Loaded.SetResult();
        context.Services.AddSingleton<ListViewModelBase<T>>(viewModel);
        return viewModel;
    }

    private static Announcement Item(string title) => new() { Title = title };

    /// <summary>
    /// Reads only the first child node of each column header, which holds the title text.
    /// </summary>
    private static string[] Headers<T>(IRenderedComponent<JalnovikDataGrid<T>> grid)
        => grid.FindAll("thead th .column-header").Select(h => h.ChildNodes[0].TextContent.Trim()).ToArray();

    /// <summary>
    /// Takes each row's first cell; for Announcement that is the Title column.
    /// </summary>
    private static string[] RowTitles<T>(IRenderedComponent<JalnovikDataGrid<T>> grid)
        => grid.FindAll("tbody tr.mud-table-row").Select(r => r.QuerySelector("td")!.TextContent.Trim()).ToArray();

    [Fact]
    public void Shows_the_loaded_items_with_localized_column_titles()
    {
        Loaded(Item("First"), Item("Second"));

        var grid = context.Render<JalnovikDataGrid<Announcement>>();

        grid.WaitForAssertion(() => Assert.Equal(["First", "Second"], RowTitles(grid)));
        // Titles come from the resources, so the start column reads "Start date and time"; Action
        // is always the last column here.
        Assert.Equal(["Title", "Start date and time", "End date and time", "Action"], Headers(grid));
        Assert.NotEmpty(grid.FindAll(".mud-table-pagination"));
    }

    [Fact]
    public void Column_title_is_the_custom_label_else_the_display_name_else_the_property_name()
    {
        Loaded(new TitledRow());

        var grid = context.Render<JalnovikDataGrid<TitledRow>>();

        // Hidden has no RenderDataGrid attribute and gets no column; Labelled's custom label wins
        // over its Display name, Named uses its Display name, and Bare falls back to the property
        // name.
        Assert.Equal(["Custom label", "Plain name", "Bare", "Action"], Headers(grid));
    }

    [Fact]
    public void Custom_columns_replace_a_property_column_or_add_a_template_column()
    {
        // Announcement is a record, so with copies it and sets a start date for the cell check
        // below.
        Loaded(Item("First") with { AnnouncementStartDateTime = new DateTimeOffset(2026, 3, 4, 0, 0, 0, TimeSpan.Zero) });
        // Traced: Title keeps its title but its cell uses the template; the start date column is
        // renamed Starts and keeps its date cell; Extra and Note match no property and become new
        // columns before Action, and Note, having no template, gives an empty cell.
        CustomColumnDescriptor<Announcement>[] columns =
        [
            new() { PropertyName = nameof(Announcement.Title), Template = a => b => b.AddContent(0, $"<{a.Title}>") },
            new() { PropertyName = nameof(Announcement.AnnouncementStartDateTime), Title = "Starts" },
            new() { PropertyName = "Extra", Title = "Extra", Template = a => b => b.AddContent(0, "extra cell") },
            new() { PropertyName = "Note", Title = "Note" },
        ];

        var grid = context.Render<JalnovikDataGrid<Announcement>>(p => p.Add(x => x.CustomColumns, columns));

        Assert.Equal(["Title", "Starts", "End date and time", "Extra", "Note", "Action"],
            Headers(grid));
        // Cells line up with the headers: 0 Title, 1 Starts, 2 End, 3 Extra, 4 Note.
        var cells = grid.Find("tbody tr.mud-table-row").QuerySelectorAll("td").Select(c => c.TextContent.Trim()).ToList();
        Assert.Equal("<First>", cells[0]);
        Assert.Contains("2026", cells[1]);
        Assert.Equal("extra cell", cells[3]);
        Assert.Equal("", cells[4]);
    }

    [Fact]
    public void Shows_a_skeleton_while_loading_and_the_empty_state_whose_add_starts_the_first_item()
    {
        // Loaded is left pending, so the grid stays in its loading state until the test completes
        // it.
        var viewModel = new TestListViewModel<Announcement>();
        context.Services.AddSingleton<ListViewModelBase<Announcement>>(viewModel);
        Announcement? added = null;

        var grid = context.Render<JalnovikDataGrid<Announcement>>(p => p.Add(x => x.OnAddButtonClick, a => added = a));
        Assert.NotEmpty(grid.FindAll(".mud-skeleton"));
        Assert.DoesNotContain("Nothing here yet", grid.Markup);

        // Completing the task lets LoadDataAsync set an empty Items, which replaces the skeleton
        // with the empty state.
        viewModel.Loaded.SetResult();

        grid.WaitForAssertion(() => Assert.Contains("Nothing here yet", grid.Markup));
        Assert.Contains("There are no items yet. Add the first one.", grid.Markup);
        Assert.Empty(grid.FindAll(".mud-skeleton"));

        // The button inside the empty state starts the first item in the same way as the toolbar
        // Add.
        grid.Find(".pa-6 button").Click();
        Assert.NotNull(added);
        // The handler receives the very instance the view model holds as EditingItem, so changes
        // made to it are what DialogSubmit stores.
        Assert.Same(viewModel.EditingItem, added);
        added.Title = "First";
        // DialogSubmit runs through the renderer's dispatcher; with no edited row, Save appends
        // the item.
        grid.InvokeAsync(grid.Instance.DialogSubmit);
        grid.WaitForAssertion(() => Assert.Equal(["First"], RowTitles(grid)));
    }

    [Fact]
    public void Add_hands_a_new_item_to_the_handler_and_submit_shows_it_as_a_row()
    {
        var viewModel = Loaded(Item("First"));
        Announcement? added = null;

        var grid = context.Render<JalnovikDataGrid<Announcement>>(p => p.Add(x => x.OnAddButtonClick, a => added = a));
        // Add is found by its label, since the row buttons come before or after it depending on
        // the markup.
        grid.FindAll("button").First(b => b.TextContent.Trim() == "Add").Click();

        Assert.NotNull(added);
        Assert.Same(viewModel.EditingItem, added);
        added.Title = "Added";
        grid.InvokeAsync(grid.Instance.DialogSubmit);
        grid.WaitForAssertion(() => Assert.Equal(["First", "Added"], RowTitles(grid)));
    }

    [Fact]
    public void Add_without_a_handler_does_nothing()
    {
        var viewModel = Loaded(Item("First"));

        var grid = context.Render<JalnovikDataGrid<Announcement>>();
        grid.FindAll("button").First(b => b.TextContent.Trim() == "Add").Click();

        // Without an OnAddButtonClick handler, no new item is started and the rows stay as loaded.
        Assert.Null(viewModel.EditingItem);
        Assert.Equal(["First"], RowTitles(grid));
    }

    [Fact]
    public void Edit_hands_the_row_to_the_handler_and_submit_shows_the_new_values()
    {
        Loaded(Item("First"), Item("Second"));
        Announcement? edited = null;

        var grid = context.Render<JalnovikDataGrid<Announcement>>(p => p.Add(x => x.OnEditButtonClick, a => edited = a));
        // The first button in a row is edit; the second, used below, is remove.
        grid.FindAll("tbody tr.mud-table-row")[1].QuerySelectorAll("button")[0].Click();

        Assert.Equal("Second", edited?.Title);
        edited!.Title = "Changed";
        grid.InvokeAsync(grid.Instance.DialogSubmit);
        // Save finds the edited row by IndexOf and puts the item back at index 1, so the changed
        // title stays second.
        grid.WaitForAssertion(() => Assert.Equal(["First", "Changed"], RowTitles(grid)));
    }

    [Fact]
    public void Remove_hands_the_row_to_the_handler_and_RemoveItem_takes_it_away()
    {
        Loaded(Item("First"), Item("Second"));
        IRenderedComponent<JalnovikDataGrid<Announcement>> grid = null!;

        // grid is declared first so the handler can reach it; clicking remove only hands the row
        // over, and RemoveItem takes it out.
        grid = context.Render<JalnovikDataGrid<Announcement>>(p => p.Add(x => x.OnRemoveButtonClick, a => grid.Instance.RemoveItem(a!)));
        grid.FindAll("tbody tr.mud-table-row")[0].QuerySelectorAll("button")[1].Click();

        grid.WaitForAssertion(() => Assert.Equal(["Second"], RowTitles(grid)));
    }

    [Fact]
    public void Inline_style_holds_only_the_values_that_are_set_in_fixed_order_and_styles_the_grid()
    {
        Loaded(Item("First"));

        var grid = context.Render<JalnovikDataGrid<Announcement>>(p => p.Add(x => x.Width, "600px").Add(x => x.Margin, "4px").Add(x => x.CssClasses, "my-grid"));

        // max-width:100% comes first although no such parameter is set, then width and margin in
        // that order; unset values are left out.
        Assert.Equal("max-width:100%;width:600px;margin:4px;", grid.Instance.GenerateInlineStyle());
        // StartsWith is used because the style attribute can carry more after the generated part.
        Assert.StartsWith("max-width:100%;width:600px;margin:4px;", grid.Find(".mud-data-grid.my-grid").GetAttribute("style"));
    }
}
