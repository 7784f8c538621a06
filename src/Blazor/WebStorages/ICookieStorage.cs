namespace Jalnovik.Blazor.WebStorages;

/// <summary>
/// Reads and writes the browser's cookies. Values are stored as JSON.
/// </summary>
public interface ICookieStorage
{
    /// <summary>
    /// The cookie's value, or default when there is no such cookie.
    /// </summary>
    Task<T?> GetItemAsync<T>(string name);

    Task SetItemAsync<T>(string name, T value, CookieOptions options);

    Task RemoveItemAsync(string name);
}

public class CookieOptions
{
    public bool Secure { get; set; }

    /// <summary>
    /// Strict, Lax or None.
    /// </summary>
    public string? SameSite { get; set; }

    public string? Domain { get; set; }

    public bool HttpOnly { get; set; }

    /// <summary>
    /// When the cookie expires; none makes a session cookie.
    /// </summary>
    public DateTimeOffset? ExpiresAt { get; set; }
}
