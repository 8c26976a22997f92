using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Where the client finds its servers: the setting GAME_SERVER lists them as "host:port", comma separated.
/// </summary>
public static class UrlRouter
{
    public static List<string> serverList = (Environment.GetEnvironmentVariable("GAME_SERVER") ?? "localhost:7700")
        .Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToList();

    public enum StandardQualityId
    {
        SD = 0,
        HD = 1,
    }
}
