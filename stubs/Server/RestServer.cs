// Stands in for the app's REST server (accounts, children, progress, codes, newsletter): plain, in memory, on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Server
{
    /// <summary>
    /// Answers the paths that REST and REST_* call, in the shapes their DoParse_* methods read. A login
    /// or sign-up issues a token that later calls carry as "Authorization: JWT token"; logout ends it.
    /// Accounts carry no running licence (expired) unless a test gives one with GrantLicence, and every
    /// product-code activation is refused as an invalid code. One server answers every host the start
    /// redirects here (API, promotion API, bundles, assets, the internet check).
    /// </summary>
    public sealed class RestServer : IDisposable
    {
        static readonly string[] Intelligences = { "LIN", "MUS", "KIN", "NAT", "VIS", "INTER", "INTRA", "MAT" };

        class Account
        {
            public string id, first_name, last_name, email, password, app_role = "", app_country = "";
            public string account_type = "Parent", role;
            public List<(string id, string name, List<(string id, string name, List<Child> students)> courses)> levels = new();
            public string locale, locale2, created_at, updated_at, license_type, license_expiry_date, code;
            public bool marketing, weekly, confirmed, activated, expired = true;
            public List<string> visited = new List<string>();
            public Dictionary<string, string> calbenixProducts = new Dictionary<string, string>();
            public List<JsonObject> bookCodes = new List<JsonObject>();
            public List<Child> children = new List<Child>();
        }

        class Child
        {
            public string id, name, color, created_at, updated_at;
            public int age, coins, total_time;
            public List<JsonObject> attempts = new List<JsonObject>();
        }

        readonly HttpListener listener = new HttpListener();
        readonly object gate = new object();
        readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Account> tokens = new Dictionary<string, Account>();
        readonly HashSet<string> newsletter = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Requests served, as "METHOD /path" (for tests).</summary>
        public readonly List<string> Requests = new List<string>();

        public string BaseUrl { get; }

        // The repository's folder of this stand-in (stubs/Server), which holds its data files.
        static readonly string Folder = FindFolder();

        /// <summary>
        /// The asset bundle path, GET /v2.60/&lt;platform&gt;/&lt;file&gt;, serves the bundles that the platform's manifest
        /// (Resources/AssetBundleInfo/&lt;platform&gt;/assetBundleInfo.json) lists. A bundle's assets are those named in
        /// &lt;file&gt;.json in this folder (asset path -> its text, "" for a blank asset); a bundle with no such file holds
        /// one blank asset named after its key (an object's prefab, key obj/prefabs/&lt;x&gt;, in the Objects folder where the
        /// code looks it up: "/Objects/&lt;x&gt;").
        /// </summary>
        public string BundlesFolder { get; } = Path.Combine(Folder, "Bundles");

        static string FindFolder()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "stubs", "Server"))) return Path.Combine(dir.FullName, "stubs", "Server");
            return AppContext.BaseDirectory;
        }

        public RestServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            Task.Run(Serve);
        }

        public void Dispose()
        {
            try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
        }

        /// <summary>While set, the API answers every request 503, as the server does during maintenance.</summary>
        public bool InMaintenance { get; set; }

        /// <summary>While set, the server takes no connection, as when the device has lost its network. Only tests set it.</summary>
        public bool Unreachable
        {
            get => !listener.IsListening;
            set
            {
                if (value) listener.Stop();
                else if (!listener.IsListening) { listener.Start(); Task.Run(Serve); }
            }
        }

        /// <summary>
        /// Gives the account a running licence, as an accepted code would; a cubes licence (pleiq_home) also puts the cubes'
        /// code among the account's active codes (three parts of three characters, as the code window takes them; made up
        /// here, of no product's form but the cubes'). Only tests call it.
        /// </summary>
        public void GrantLicence(string email, string licenseType, DateTime expiry)
        {
            lock (gate)
            {
                var a = accounts[email];
                string n = Guid.NewGuid().ToString("N").ToUpperInvariant();
                a.code = licenseType == "pleiq_home" ? "HOM-" + n[..3] + "-" + n[3..6] : null;
                a.license_type = licenseType;
                a.license_expiry_date = expiry.ToString("yyyy-MM-dd");
                a.expired = false;
                a.activated = true;
            }
        }

        /// <summary>Confirms the account's e-mail, as its owner following the confirmation link would. Only tests call it.</summary>
        public void ConfirmEmail(string email)
        {
            lock (gate) accounts[email].confirmed = true;
        }

        /// <summary>Withdraws the account's activation (its code revoked) and keeps its licence dates. Only tests call it.</summary>
        public void Deactivate(string email)
        {
            lock (gate) accounts[email].activated = false;
        }

        /// <summary>
        /// Makes the account a school's (role "user" for a shared school account, else its own unique one) with one level
        /// holding one course of those students, as the school's platform would set it up. Only tests call it.
        /// </summary>
        public void MakeSchool(string email, string role, string level, string course, params string[] students)
        {
            lock (gate)
            {
                var a = accounts[email];
                a.account_type = "School";
                a.role = role;
                a.levels.Add((Guid.NewGuid().ToString(), level, new() { (Guid.NewGuid().ToString(), course,
                    students.Select(s => new Child { id = Guid.NewGuid().ToString(), name = s, age = 5, color = "blue", created_at = Now(), updated_at = Now() }).ToList()) }));
            }
        }

        /// <summary>Moves the school account's student of that name to its course of that name, as the school's platform would. Only tests call it.</summary>
        public void MoveStudent(string email, string student, string course)
        {
            lock (gate)
            {
                var courses = accounts[email].levels.SelectMany(l => l.courses).ToList();
                var from = courses.First(c => c.students.Any(s => s.name == student)).students;
                var child = from.First(s => s.name == student);
                from.Remove(child);
                courses.First(c => c.name == course).students.Add(child);
            }
        }

        /// <summary>Gives the account a Calbenix product until expiry, as an accepted Calbenix code would. Only tests call it.</summary>
        public void GrantCalbenixProduct(string email, string productSlug, DateTime expiry)
        {
            lock (gate) accounts[email].calbenixProducts[productSlug] = expiry.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Lists a workbook code (pleiq_home_cx) of that book's prefix (e.g. "CXA-") among the account's active codes until
        /// expiry, as an accepted book code would. Only tests call it.
        /// </summary>
        public void GrantBookCode(string email, string prefix, DateTime expiry)
        {
            string n = Guid.NewGuid().ToString("N").ToUpperInvariant();
            lock (gate) accounts[email].bookCodes.Add(new JsonObject { ["code"] = prefix + n[..3] + "-" + n[3..6], ["license_type"] = "pleiq_home_cx", ["license_expiry_date"] = expiry.ToString("yyyy-MM-dd") });
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            string path = "/" + string.Join("/", request.Url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries));
            int status;
            JsonNode reply;
            lock (gate)
            {
                Requests.Add(request.HttpMethod + " " + path);
                JsonNode sent = null;
                try { sent = body.Length > 0 ? JsonNode.Parse(body) : null; } catch (System.Text.Json.JsonException) { }
                string header = request.Headers["Authorization"] ?? "";
                tokens.TryGetValue(header.StartsWith("JWT ") ? header.Substring(4) : "", out var account);
                (status, reply) = Route(request.HttpMethod, path.Split('/', StringSplitOptions.RemoveEmptyEntries), request.QueryString, sent, account);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply?.ToJsonString() ?? "");
            var segments = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            byte[] bundle = segments.Length == 3 && segments[0].StartsWith("v2") ? Bundle(segments[1], segments[2]) : null;
            bundle ??= segments.Length == 4 && path.StartsWith("/Assets/Resources/Collection/") && Pictures.Value.Contains(segments[3]) ? BlankPicture : null;
            if (bundle != null) (status, bytes) = (200, bundle);
            var response = context.Response;
            response.StatusCode = status;
            response.ContentType = bundle != null ? "application/octet-stream" : "application/json";
            response.ContentLength64 = bytes.Length;
            try { response.OutputStream.Write(bytes, 0, bytes.Length); response.Close(); }
            catch (Exception) { }
        }

        // The experiences' pictures (Assets/Resources/Collection/<marker>.jpg): a blank 1x1 picture for each marker of the marker list.
        static readonly byte[] BlankPicture = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");
        static readonly Lazy<HashSet<string>> Pictures = new(() => Regex.Matches(File.ReadAllText(Path.Combine(Folder, "..", "..", "Resources", "Trackables", "trackables.json")),
            "\"trackable\": \"([^\"]+)\"").Select(m => m.Groups[1].Value + ".jpg").ToHashSet());

        // Each platform's manifest (bundle file name -> bundle key), read once.
        readonly System.Collections.Concurrent.ConcurrentDictionary<string, Dictionary<string, string>> manifests = new();

        // The bundle of that file name in the platform's manifest (see BundlesFolder), or null when it lists none.
        byte[] Bundle(string platform, string file)
        {
            var keys = manifests.GetOrAdd(platform, p =>
            {
                string manifest = Path.Combine(Folder, "..", "..", "Resources", "AssetBundleInfo", p, "assetBundleInfo.json.json");
                return File.Exists(manifest)
                    ? JsonNode.Parse(File.ReadAllText(manifest))["items"].AsArray().ToDictionary(i => (string)i["fileName"], i => (string)i["assetBundle"])
                    : new Dictionary<string, string>();
            });
            if (!keys.TryGetValue(file, out var key)) return null;
            string assets = Path.Combine(BundlesFolder, file + ".json");
            if (!File.Exists(assets)) return Encoding.UTF8.GetBytes("assets/assetbundle/" + Regex.Replace(key, "^obj/prefabs/", "objects/"));
            using var zipped = new MemoryStream();
            using (var zip = new ZipArchive(zipped, ZipArchiveMode.Create))
                foreach (var asset in JsonNode.Parse(File.ReadAllText(assets)).AsObject())
                    using (var entry = new StreamWriter(zip.CreateEntry(asset.Key).Open()))
                        entry.Write(asset.Value is JsonValue text ? (string)text : asset.Value.ToJsonString());
            return zipped.ToArray();
        }

        static JsonObject Errors(string key, string message) =>
            new JsonObject { ["errors"] = new JsonObject { [key] = new JsonArray(message) } };

        static string Now() => DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");

        (int, JsonNode) Route(string method, string[] p, System.Collections.Specialized.NameValueCollection query, JsonNode sent, Account account)
        {
            // Ids in paths (children/{id}/..., school/levels/{id}/..., school/courses/{id}/...) match as "{}".
            var shape = p.ToArray();
            if (shape.Length >= 2 && shape[0] == "children") shape[1] = "{}";
            if (shape.Length >= 3 && shape[0] == "school") shape[2] = "{}";
            string route = method + " " + string.Join("/", shape);
            if (InMaintenance && route != "GET ") return (503, Errors("api", "maintenance"));
            // Paths that need no session.
            switch (route)
            {
                case "GET ": return (200, new JsonObject());                                   // internet check
                case "GET users/check": return (200, new JsonObject { ["exists"] = accounts.ContainsKey(query["email"] ?? "") });
                case "POST users/signup": return SignUp(sent?["user"]);
                case "POST users/login":
                {
                    string email = (string)sent?["auth"]?["email"] ?? "";
                    if (!accounts.TryGetValue(email, out var a) || a.password != (string)sent["auth"]["password"])
                        return (404, Errors("api", "invalid_credentials"));
                    return (200, Session(a));
                }
                case "POST users/reset_password":
                    return accounts.ContainsKey((string)sent?["user"]?["email"] ?? "") ? (200, new JsonObject()) : (404, Errors("api", "record_not_found"));
                case "POST sales/newsletter":
                {
                    string email = (string)sent?["email"] ?? "";
                    if (!newsletter.Add(email)) return (422, Errors("email", "has already been taken"));
                    return (200, new JsonObject { ["email"] = email });
                }
                case "PUT activation-code/promo": return (200, new JsonObject { ["email"] = (string)sent?["email"] });
                case "GET Assets/Resources/resources_pleiq.json": return (200, JsonNode.Parse(File.ReadAllText(Path.Combine(Folder, "resources_pleiq.json"))));
            }
            // Images (Assets/...) are not kept here; bundles (v2.60/...) are served in Answer.
            if (p.Length > 0 && (p[0] == "Assets" || p[0].StartsWith("v2"))) return (404, Errors("api", "record_not_found"));
            if (account == null) return (401, Errors("api", "session_expired"));

            Child child = p.Length >= 2 && p[0] == "children" ? account.children.FirstOrDefault(c => c.id == p[1]) : null;
            if (p.Length >= 2 && p[0] == "children" && child == null) return (404, Errors("api", "record_not_found"));
            switch (route)
            {
                case "GET users/details": return (200, Details(account));
                case "DELETE users/logout":
                    foreach (var t in tokens.Where(t => t.Value == account).Select(t => t.Key).ToList()) tokens.Remove(t);
                    return (200, new JsonObject());
                case "POST users/resend_confirmation_email": return (200, new JsonObject());
                case "PUT parents":
                {
                    var parent = sent?["parent"];
                    account.first_name = (string)parent?["first_name"] ?? account.first_name;
                    account.last_name = (string)parent?["last_name"] ?? account.last_name;
                    account.app_role = (string)parent?["app_role"] ?? account.app_role;
                    account.app_country = (string)parent?["app_country"] ?? account.app_country;
                    var preferences = parent?["user_attributes"]?["preferences"];
                    if (preferences != null) SetPreferences(account, preferences);
                    account.updated_at = Now();
                    return (200, Details(account));
                }
                case "PUT parents/visited_experiences":
                    foreach (var e in sent?["visited_experiences"]?.AsArray() ?? new JsonArray())
                        if (!account.visited.Contains((string)e)) account.visited.Add((string)e);
                    return (200, Details(account));
                case "PUT parents/activate": return (422, Errors("pleiq_code", "invalid_code"));
                case "PUT parents/activate_calbenix": return (422, Errors("calbenix_codes", "invalid_code"));
                case "GET children": return (200, new JsonArray(account.children.Select(ChildJson).ToArray()));
                case "POST children":
                {
                    var c = sent?["child"];
                    var created = new Child { id = Guid.NewGuid().ToString(), name = (string)c?["name"], color = (string)c?["color"], age = (int?)c?["age"] ?? 0, created_at = Now() };
                    created.updated_at = created.created_at;
                    account.children.Add(created);
                    return (201, ChildJson(created));
                }
                case "PUT children/{}":
                    child.name = (string)sent?["child"]?["name"] ?? child.name;
                    child.updated_at = Now();
                    return (200, ChildJson(child));
                case "DELETE children/{}":
                    account.children.Remove(child);
                    return (200, new JsonObject());
                case "PUT children/{}/coins":
                    child.coins += (int?)sent?["coins"] ?? 0;
                    return (200, ChildJson(child));
                case "PUT children/{}/time":
                    child.total_time += (int?)sent?["time"] ?? 0;
                    return (200, ChildJson(child));
                case "POST challenge_attempts":
                {
                    var to = account.children.FirstOrDefault(c => c.id == (string)sent?["child_id"]);
                    if (to == null || sent["challenge_attempt"] == null) return (404, Errors("api", "record_not_found"));
                    to.attempts.Add(sent["challenge_attempt"].DeepClone().AsObject());
                    return (201, new JsonObject());
                }
                case "GET intelligences":
                    return (200, new JsonArray(Intelligences.Select(s => (JsonNode)new JsonObject { ["id"] = s.ToLowerInvariant(), ["slug"] = s }).ToArray()));
                case "GET children/{}/intelligence_scores/current":
                    return (200, Scores(child.attempts, a => ((string)a["challenge_slug"] ?? "").Split('_')[0], Intelligences, "intelligence_id", s => s.ToLowerInvariant()));
                case "GET children/{}/achievement_card_scores/super":
                {
                    var cards = child.attempts.SelectMany(a => a["options_data"]?.AsArray() ?? new JsonArray()).ToList();
                    var slugs = cards.Select(c => (string)c["card_slug"]).Distinct().ToArray();
                    var rows = new JsonArray();
                    foreach (var slug in slugs)
                        rows.Add(new JsonObject { ["slug"] = slug, ["score"] = Percent(cards.Where(c => (string)c["card_slug"] == slug).SelectMany(c => c["options"].AsArray())) });
                    return (200, rows);
                }
                case "GET bravefen_books": return (200, new JsonArray());
                case "GET children/{}/bravefen_book_scores/current": return (200, new JsonArray());
                case "GET calbenix/progress": return (200, new JsonArray());
                case "POST calbenix/template2d":
                case "POST calbenix/template3d": return (200, new JsonObject { ["slug"] = (string)sent?["slug"] });
                case "GET school/levels":
                    return (200, new JsonArray(account.levels.Select(l => (JsonNode)new JsonObject
                        { ["id"] = l.id, ["name"] = l.name, ["courses_count"] = l.courses.Count, ["created_at"] = account.created_at, ["updated_at"] = account.updated_at }).ToArray()));
                case "GET school/levels/{}/courses":
                    return (200, new JsonArray(account.levels.Where(l => l.id == p[2]).SelectMany(l => l.courses.Select(c => (JsonNode)new JsonObject
                        { ["id"] = c.id, ["name"] = c.name, ["students_count"] = c.students.Count, ["level_id"] = l.id, ["level_name"] = l.name,
                          ["created_at"] = account.created_at, ["updated_at"] = account.updated_at })).ToArray()));
                case "GET school/courses/{}/students":
                    return (200, new JsonArray(account.levels.SelectMany(l => l.courses).Where(c => c.id == p[2]).SelectMany(c => c.students.Select(s =>
                    {
                        var json = ChildJson(s).AsObject();
                        json["course_id"] = c.id;
                        return (JsonNode)json;
                    })).ToArray()));
            }
            return (404, Errors("api", "record_not_found"));
        }

        (int, JsonNode) SignUp(JsonNode user)
        {
            string email = (string)user?["email"] ?? "";
            if (email.Length == 0 || accounts.ContainsKey(email)) return (422, Errors("email", "has already been taken"));
            if ((string)user["password"] != (string)user["password_confirmation"]) return (422, Errors("password_confirmation", "doesn't match"));
            var a = new Account
            {
                id = Guid.NewGuid().ToString(), email = email, password = (string)user["password"],
                first_name = (string)user["first_name"], last_name = (string)user["last_name"], created_at = Now(),
            };
            a.updated_at = a.created_at;
            if (user["preferences"] != null) SetPreferences(a, user["preferences"]);
            accounts[email] = a;
            return (201, Session(a));
        }

        static void SetPreferences(Account a, JsonNode preferences)
        {
            a.locale = (string)preferences["locale"];
            a.locale2 = (string)preferences["locale2"];
            a.marketing = (bool?)preferences["receive_marketing_emails"] ?? false;
            a.weekly = (bool?)preferences["receive_weekly_reports"] ?? false;
        }

        JsonObject Session(Account a)
        {
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = a;
            return new JsonObject { ["jwt"] = token, ["user"] = Details(a) };
        }

        // The account as the login, sign-up, details and parent answers give it.
        static JsonObject Details(Account a) => new JsonObject
        {
            ["id"] = a.id, ["name"] = a.first_name + " " + a.last_name, ["first_name"] = a.first_name, ["last_name"] = a.last_name,
            ["email"] = a.email, ["pleiq_code"] = null, ["account_type"] = a.account_type, ["role"] = a.role,
            ["activated"] = a.activated, ["confirmed"] = a.confirmed, ["confirmed_at"] = null,
            ["created_at"] = a.created_at, ["updated_at"] = a.updated_at,
            ["preferences"] = new JsonObject
            {
                ["locale"] = a.locale, ["locale2"] = a.locale2,
                ["receive_marketing_emails"] = a.marketing, ["receive_weekly_reports"] = a.weekly,
            },
            ["license_type"] = a.license_type, ["license_expiry_date"] = a.license_expiry_date, ["expired"] = a.expired,
            ["children_count"] = a.children.Count, ["app_role"] = a.app_role, ["app_country"] = a.app_country,
            ["visited_experiences"] = new JsonArray(a.visited.Select(v => (JsonNode)v).ToArray()),
            ["active_codes"] = new JsonArray((a.code == null || !a.activated ? new JsonNode[0] : new JsonNode[] { new JsonObject { ["code"] = a.code, ["license_type"] = a.license_type, ["license_expiry_date"] = a.license_expiry_date } })
                .Concat(a.bookCodes.Select(c => c.DeepClone())).ToArray()),
            ["inactive_codes"] = new JsonArray(), ["calbenix_products"] = new JsonArray(a.calbenixProducts.Select(p => (JsonNode)new JsonObject { ["product_slug"] = p.Key, ["expiry_date"] = p.Value }).ToArray()),
            ["bravefen_books"] = new JsonArray(),
        };

        static JsonNode ChildJson(Child c) => new JsonObject
        {
            ["id"] = c.id, ["name"] = c.name, ["age"] = c.age, ["color"] = c.color, ["coins"] = c.coins,
            ["total_time"] = c.total_time, ["created_at"] = c.created_at, ["updated_at"] = c.updated_at,
        };

        // Per group, the share of successes over attempts in the options sent, as a percentage.
        static JsonArray Scores(List<JsonObject> attempts, Func<JsonObject, string> groupOf, string[] groups, string idKey, Func<string, string> idOf)
        {
            var rows = new JsonArray();
            foreach (var g in groups)
            {
                var options = attempts.Where(a => groupOf(a) == g)
                    .SelectMany(a => a["options_data"]?.AsArray() ?? new JsonArray())
                    .SelectMany(c => c["options"]?.AsArray() ?? new JsonArray()).ToList();
                if (attempts.Any(a => groupOf(a) == g)) rows.Add(new JsonObject { [idKey] = idOf(g), ["score"] = Percent(options) });
            }
            return rows;
        }

        static float Percent(IEnumerable<JsonNode> options)
        {
            int tries = options.Sum(o => (int?)o["attempts"] ?? 0), hits = options.Sum(o => (int?)o["success"] ?? 0);
            return tries == 0 ? 0f : 100f * hits / tries;
        }
    }
}
