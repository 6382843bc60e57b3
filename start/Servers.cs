// The start's setting for the servers the project calls: the REST server stand-in on 127.0.0.1, and every host the code names sent there.
using Server;
using UnityEngine.Networking;

public static class Servers
{
    // The hosts the project's requests name (API, promotion API, bundles, images, the resources list, the internet check).
    static readonly string[] Hosts =
    {
        "api.edu-toys.example", "api.promo-service.example", "bundles.example", "assets.example", "assets-dev.example",
        "resources-dev.example", "google.com",
    };

    public static RestServer Server { get; private set; }

    /// <summary>Starts the server stand-in once and points the project's server addresses at it.</summary>
    public static RestServer Start()
    {
        if (Server == null)
        {
            Server = new RestServer();
            PointAt(Server.BaseUrl);
        }
        return Server;
    }

    public static void PointAt(string baseUrl)
    {
        // REST.urlServer is the project's own setting for its API; the type is looked up by name.
        typeof(StartGame).Assembly.GetType("REST")?.GetField("urlServer")?.SetValue(null, baseUrl);
        foreach (var host in Hosts) UnityWebRequest.hostRedirects[host] = baseUrl;
    }
}
