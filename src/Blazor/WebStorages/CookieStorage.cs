/*
 * Reads, writes and removes cookies by calling the get, set and remove functions of a JavaScript
 * module, passing values as JSON strings. All three methods share one module import, made on first
 * use.
 */
using System.Text.Json;
using Microsoft.JSInterop;

namespace Jalnovik.Blazor.WebStorages;

/// <summary>
/// ICookieStorage over document.cookie, through the library's cookieStorage.js module.
/// </summary>
public class CookieStorage(IJSRuntime jsRuntime) : ICookieStorage
{
    /// <summary>
    /// Lazy keeps the import task, so later and concurrent calls await that same import rather than
    /// importing again.
    /// </summary>
    private readonly Lazy<Task<IJSObjectReference>> module = new(() =>
        jsRuntime.InvokeAsync<IJSObjectReference>("import", "./_content/Jalnovik/cookieStorage.js").AsTask());

    public async Task<T?> GetItemAsync<T>(string name)
    {
        var js = await module.Value.ConfigureAwait(false);
        var json = await js.InvokeAsync<string?>("get", name).ConfigureAwait(false);
        // A null from get means there is no cookie and gives default; a stored "True" deserializes
        // to the string True.
        return json is null ? default : JsonSerializer.Deserialize<T>(json);
    }

    public async Task SetItemAsync<T>(string name, T value, CookieOptions options)
    {
        var js = await module.Value.ConfigureAwait(false);
        await js.InvokeVoidAsync("set", name, JsonSerializer.Serialize(value), options).ConfigureAwait(false);
    }

    public async Task RemoveItemAsync(string name)
    {
        var js = await module.Value.ConfigureAwait(false);
        await js.InvokeVoidAsync("remove", name).ConfigureAwait(false);
    }
}
