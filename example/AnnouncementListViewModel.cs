using System.Net.Http.Json;
using Jalnovik.AppComponent.DynamicDataGrid.Models;
using Jalnovik.Blazor.BaseMvvmApps;

namespace Jalnovik.Example;

/// <summary>
/// The grid's view model: the announcements come from the announcement service.
/// </summary>
public class AnnouncementListViewModel(HttpClient http) : ListViewModelBase<Announcement>
{
    public override async Task LoadDataAsync(CancellationToken cancellationToken)
    {
        Items = new(await http.GetFromJsonAsync<List<Announcement>>("announcements", cancellationToken) ?? []);
    }
}
