// document.cookie access for Jalnovik.Blazor.WebStorages.CookieStorage. Every cookie has path "/".
export function get(name) {
    const prefix = encodeURIComponent(name) + '=';
    const cookie = document.cookie.split('; ').find(c => c.startsWith(prefix));
    return cookie === undefined ? null : decodeURIComponent(cookie.substring(prefix.length));
}

export function set(name, value, options) {
    let cookie = `${encodeURIComponent(name)}=${encodeURIComponent(value)}; path=/`;
    if (options.expiresAt) cookie += `; expires=${new Date(options.expiresAt).toUTCString()}`;
    if (options.domain) cookie += `; domain=${options.domain}`;
    if (options.sameSite) cookie += `; samesite=${options.sameSite}`;
    if (options.secure) cookie += '; secure';
    if (options.httpOnly) cookie += '; httponly';
    document.cookie = cookie;
}

// A cookie written with a domain is removed only by naming that domain, so both forms expire.
export function remove(name) {
    const expired = `${encodeURIComponent(name)}=; expires=Thu, 01 Jan 1970 00:00:00 GMT; path=/`;
    document.cookie = expired;
    document.cookie = `${expired}; domain=${location.hostname}`;
}
