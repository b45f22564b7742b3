/*
 * Holds social textures in one static map keyed by URL and shared by every caller. Storing a URL
 * again replaces the earlier texture, and looking up an unknown URL returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class SocialTextureCacheManager
{
    static Dictionary<string, Texture2D> textureCache = new Dictionary<string, Texture2D>();

    public static void CacheTexture(string url, Texture2D texture)
    {
        textureCache[url] = texture;
    }

    public static void CacheTexture(string url, WWW request)
    {
        // Stores the request's non-readable texture under the URL.
        CacheTexture(url, request.textureNonReadable);
    }

    public static Texture2D GetTexture(string url)
    {
        if (textureCache.ContainsKey(url))
        {
            return textureCache[url];
        }
        else
        {
            return null;
        }
    }

    public static bool ContainsTexture(string url)
    { 
        return textureCache.ContainsKey(url);
    }
}
