/*
 * Stand-in for the game's server: a small HTTP server on localhost that serves the master data and
 * the texts of each language from data/, prints the player-status posts it takes, and answers
 * reward requests with the lightning that those posts earned (data/master.json's rewards, by the
 * log's name up to its first "/"). A client whose build version is below the minimum gets
 * ApiVersionError. It never calls out.
 *
 *   dotnet run --project stubs/GameServer -- [port, default 8931] [minimum build version, default 0]
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

int port = args.Length > 0 ? int.Parse(args[0]) : 8931;
int min_version = args.Length > 1 ? int.Parse(args[1]) : 0;
string data = Path.Combine(AppContext.BaseDirectory, "data");
JsonNode master = JsonNode.Parse(File.ReadAllText(Path.Combine(data, "master.json")));
Dictionary<string, int> earned = new Dictionary<string, int>();

HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://localhost:" + port + "/");
listener.Start();
Console.WriteLine("game server on http://localhost:" + port + "/ with minimum build version " + min_version);

while (true) {
    HttpListenerContext context = listener.GetContext();
    HttpListenerRequest request = context.Request;
    string path = request.Url.AbsolutePath.Trim('/');
    string id = request.QueryString["id"] ?? "";
    int.TryParse(request.QueryString["version"], out int version);
    string body = new StreamReader(request.InputStream).ReadToEnd();
    string reply = "{}";
    if (version < min_version) {
        reply = "{\"error\":\"ApiVersionError\"}";
    } else if (path == "master") {
        reply = master.ToJsonString();
    } else if (path.StartsWith("texts/")) {
        string file = Path.Combine(data, "texts_" + Path.GetFileName(path) + ".json");
        if (File.Exists(file)) reply = File.ReadAllText(file);
    } else if (path == "player_status") {
        JsonNode post = JsonNode.Parse(body);
        string name = (string)post["name"];
        Console.WriteLine("player status \"" + name + "\" from " + id + ": " + post["status"].ToJsonString());
        earned[id] = earned.GetValueOrDefault(id) + ((int?)master["rewards"][name.Split('/')[0]] ?? 0);
    } else if (path == "reward") {
        reply = "{\"lightning\":" + earned.GetValueOrDefault(id) + "}";
        earned.Remove(id);
    } else {
        context.Response.StatusCode = 404;
    }
    byte[] bytes = Encoding.UTF8.GetBytes(reply);
    context.Response.ContentType = "application/json";
    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
    context.Response.Close();
}
