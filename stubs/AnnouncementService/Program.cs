// Stand-in for the announcement web service that AnnouncementApi calls: a minimal API that keeps
// the announcements posted to it in memory, as the JSON they were posted in.
using System.Text.Json.Nodes;

var app = WebApplication.CreateBuilder(args).Build();
var announcements = new Dictionary<Guid, JsonObject>();

// An announcement posted without an id, or with an empty one, is given a new id.
app.MapPost("/announcements", (JsonObject announcement) =>
{
    if (!Guid.TryParse(announcement["id"]?.ToString(), out var id) || id == Guid.Empty)
    {
        id = Guid.NewGuid();
        announcement["id"] = id;
    }
    lock (announcements)
        announcements[id] = announcement;
    return Results.Created($"/announcements/{id}", id);
});

app.MapGet("/announcements", () =>
{
    lock (announcements)
        return announcements.Values.ToList();
});

app.MapGet("/announcements/{id:guid}", (Guid id) =>
{
    lock (announcements)
        return announcements.TryGetValue(id, out var announcement) ? Results.Ok(announcement) : Results.NotFound();
});

app.Run();
