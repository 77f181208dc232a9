/*
 * The client of the game's server. Each request carries the build version and the device's id,
 * and its reply comes back on the frame loop as a StatusCode: Ok, the error that the reply names,
 * WwwError when no server answers, or TimeOut after timeout seconds.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using Utils;

public class ServerConnection {
    public enum StatusCode { Ok, WwwError, TimeOut, SessionIdError, ApiVersionError }
    public delegate void CompleteHandler(StatusCode status);

    public static ServerConnection instance = new ServerConnection();
    /// <summary>The servers to choose from, each on this machine.</summary>
    public static List servers = new List {
        new Hash { { "name", "local" }, { "url", "http://localhost:8931/" } },
        new Hash { { "name", "local-staging" }, { "url", "http://localhost:8932/" } },
    };
    public static float timeout = 10f;

    public static string server_name {
        get { return (servers[SaveData.server_name_index] as Hash)["name"] as string; }
    }

    public static string url_root {
        get { return (servers[SaveData.server_name_index] as Hash)["url"] as string; }
    }

    public void GetMaster(CompleteHandler handler) {
        request("master", null, delegate (Hash reply) { GameEnv.master = reply; }, handler);
    }

    public void GetMasterTexts(string language, CompleteHandler handler) {
        request("texts/" + language, null, delegate (Hash reply) { I18N.texts = reply; }, handler);
    }

    public void PostPlayerStatus(string name, Hash status, CompleteHandler handler) {
        request("player_status", new Hash { { "name", name }, { "status", status } }, null, handler);
    }

    /// <summary>Adds the lightning that the server grants.</summary>
    public void GetReward(CompleteHandler handler) {
        request("reward", new Hash(), delegate (Hash reply) { Player.AddLightning(RuntimeServices.UnboxInt32(reply["lightning"])); }, handler);
    }

    /// <summary>GETs the path, or POSTs body as JSON; on Ok, ok_handler takes the reply first.</summary>
    async void request(string path, Hash body, Action<Hash> ok_handler, CompleteHandler handler) {
        StatusCode status = StatusCode.Ok;
        Hash reply = null;
        try {
            using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(timeout) }) {
                string url = url_root + path + "?version=" + App.buildVersion + "&id=" + Uri.EscapeDataString(SystemInfo.deviceUniqueIdentifier);
                HttpResponseMessage response = body == null ? await client.GetAsync(url) : await client.PostAsync(url, new StringContent(UtilsModule.ToJson(body)));
                reply = UtilsModule.FromJson(await response.Content.ReadAsStringAsync()) as Hash;
            }
            if (reply.ContainsKey("error")) status = (StatusCode)Enum.Parse(typeof(StatusCode), reply["error"] as string);
        } catch (TaskCanceledException) {
            status = StatusCode.TimeOut;
        } catch (HttpRequestException) {
            status = StatusCode.WwwError;
        }
        if (status == StatusCode.Ok && ok_handler != null) ok_handler(reply);
        if (handler != null) handler(status);
    }
}
