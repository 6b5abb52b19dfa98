// Stands in for the game's server (an Azure Mobile Services app reached by Renlevan.BackEndManager): a
// small HTTP server on this machine that keeps players and their game stats in memory and answers from
// what it was sent. Routes (JSON bodies):
//   POST  /tables/player        {}                  -> 201 the new player {"id", ...}
//   GET   /tables/player/{id}                       -> 200 the player
//   PATCH /tables/player/{id}   fields to change    -> 200 the player
//   POST  /api/gamestats        {"playerId","score","rewindCount","highScore","highScoreRewindCount",
//                                "playCount","playDays","facebookIds","googlePlayIds","gamecenterIds"}
//                                                   -> 200 {"global_position","social_position","next_name","next_score"}
//   POST  /api/globalleaderboard {"playerId","highScore"}                    -> 200 [{"position","score","self","name","rewindCount"}]
//   POST  /api/socialleaderboard {"playerId","highScore","facebookIds","weiboIds","googleIds","xboxIds","gamecenterIds"} -> 200 the same
// A player id it has not seen (one handed out by an earlier run) starts an empty player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Stubs
{
    public sealed class GameServer
    {
        /// <summary>How many leading rows a leaderboard answer holds; the caller's own row follows when it is further down.</summary>
        const int TopRows = 10;

        sealed class Player
        {
            public JsonObject Data = new JsonObject ();
            public bool Ranked;
            public long RankedSince;
            public int HighScore;
            public int HighScoreRewindCount;

            public string Field (string name)
            {
                JsonNode value = Data [name];
                return value == null ? null : value.GetValue<string> ();
            }
        }

        readonly Dictionary<string, Player> players = new Dictionary<string, Player> ();
        HttpListener listener;
        string basePath;
        long scoreCount;

        /// <summary>Starts answering at url, e.g. http://127.0.0.1:5080 (the RENLEVAN_GAME_SERVER value).</summary>
        public void Start (string url)
        {
            basePath = new Uri (url).AbsolutePath.TrimEnd ('/');
            listener = new HttpListener ();
            listener.Prefixes.Add (url.TrimEnd ('/') + "/");
            listener.Start ();
            Task.Run (Listen);
        }

        public void Stop ()
        {
            listener.Close ();
        }

        async Task Listen ()
        {
            while (listener.IsListening) {
                HttpListenerContext context;
                try {
                    context = await listener.GetContextAsync ();
                } catch (Exception) {
                    return;
                }
                Answer (context);
            }
        }

        void Answer (HttpListenerContext context)
        {
            int status = 200;
            JsonNode reply;
            try {
                string body = new StreamReader (context.Request.InputStream, Encoding.UTF8).ReadToEnd ();
                JsonObject request = body.Length == 0 ? new JsonObject () : (JsonObject) JsonNode.Parse (body);
                string path = context.Request.Url.AbsolutePath.Substring (basePath.Length).TrimEnd ('/');
                string method = context.Request.HttpMethod;
                lock (players)
                    reply = Route (method, path, request, ref status);
            } catch (Exception e) {
                status = 400;
                reply = new JsonObject { ["error"] = e.Message };
            }
            byte[] bytes = Encoding.UTF8.GetBytes (reply.ToJsonString ());
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write (bytes, 0, bytes.Length);
            context.Response.Close ();
        }

        JsonNode Route (string method, string path, JsonObject request, ref int status)
        {
            const string table = "/tables/player";
            if (method == "POST" && path == table) {
                Player player = PlayerOf (Guid.NewGuid ().ToString ("N"));
                Change (player, request);
                status = 201;
                return player.Data.DeepClone ();
            }
            if (path.StartsWith (table + "/", StringComparison.Ordinal)) {
                Player player = PlayerOf (Uri.UnescapeDataString (path.Substring (table.Length + 1)));
                if (method == "PATCH")
                    Change (player, request);
                if (method == "GET" || method == "PATCH")
                    return player.Data.DeepClone ();
            }
            if (method == "POST" && path == "/api/gamestats")
                return GameStats (request);
            if (method == "POST" && (path == "/api/globalleaderboard" || path == "/api/socialleaderboard")) {
                Player player = PlayerOf ((string) request ["playerId"]);
                if (request ["highScore"] != null)
                    Score (player, (int) request ["highScore"], 0);
                HashSet<Player> among = path == "/api/socialleaderboard" ? Friends (request, "facebookIds", "googleIds", "gamecenterIds") : null;
                return Rows (Ranking (player, among), player);
            }
            status = 404;
            return new JsonObject { ["error"] = method + " " + path + " is not a route of this server" };
        }

        Player PlayerOf (string id)
        {
            if (string.IsNullOrEmpty (id))
                throw new FormatException ("no player id");
            Player player;
            if (!players.TryGetValue (id, out player)) {
                player = new Player ();
                player.Data ["id"] = id;
                players [id] = player;
            }
            return player;
        }

        /// <summary>Takes the player fields the request names; the id stays.</summary>
        static void Change (Player player, JsonObject request)
        {
            foreach (string field in new[] { "playerName", "facebookId", "googleId", "gamecenterId", "photoUrl", "facebookAccessToken" })
                if (request.ContainsKey (field))
                    player.Data [field] = request [field] == null ? null : request [field].DeepClone ();
        }

        JsonNode GameStats (JsonObject request)
        {
            Player player = PlayerOf ((string) request ["playerId"]);
            foreach (string field in new[] { "score", "rewindCount", "playCount", "playDays" })
                player.Data [field] = (int) request [field];
            if ((int) request ["score"] > (int) request ["highScore"])
                Score (player, (int) request ["score"], (int) request ["rewindCount"]);
            else
                Score (player, (int) request ["highScore"], (int) request ["highScoreRewindCount"]);

            List<Player> global = Ranking (player, null);
            HashSet<Player> friends = Friends (request, "facebookIds", "googlePlayIds", "gamecenterIds");
            JsonObject position = new JsonObject { ["global_position"] = global.IndexOf (player) + 1, ["social_position"] = 0, ["next_name"] = null, ["next_score"] = 0 };
            if (friends.Count > 0) {
                List<Player> social = Ranking (player, friends);
                int index = social.IndexOf (player);
                position ["social_position"] = index + 1;
                if (index > 0) {
                    position ["next_name"] = social [index - 1].Field ("playerName");
                    position ["next_score"] = social [index - 1].HighScore;
                }
            }
            return position;
        }

        /// <summary>A best score the player sent: kept when it beats the one held.</summary>
        void Score (Player player, int highScore, int rewindCount)
        {
            if (!player.Ranked || highScore > player.HighScore) {
                player.HighScore = highScore;
                player.HighScoreRewindCount = rewindCount;
                player.RankedSince = ++scoreCount;
            }
            player.Ranked = true;
        }

        /// <summary>The players whose linked ids the request lists.</summary>
        HashSet<Player> Friends (JsonObject request, string facebookIds, string googleIds, string gamecenterIds)
        {
            HashSet<Player> friends = new HashSet<Player> ();
            foreach (Player other in players.Values)
                if (Lists (request, facebookIds, other.Field ("facebookId")) || Lists (request, googleIds, other.Field ("googleId")) || Lists (request, gamecenterIds, other.Field ("gamecenterId")))
                    friends.Add (other);
            return friends;
        }

        static bool Lists (JsonObject request, string field, string id)
        {
            JsonArray ids = request [field] as JsonArray;
            return id != null && ids != null && ids.Any (node => node != null && (string) node == id);
        }

        /// <summary>The ranked players (all, or the player and its friends), best score first, earlier first on a tie.</summary>
        List<Player> Ranking (Player player, HashSet<Player> among)
        {
            return players.Values
                .Where (p => p.Ranked && (among == null || p == player || among.Contains (p)))
                .OrderByDescending (p => p.HighScore).ThenBy (p => p.RankedSince)
                .ToList ();
        }

        static JsonArray Rows (List<Player> ranking, Player self)
        {
            JsonArray rows = new JsonArray ();
            for (int i = 0; i < ranking.Count; i++) {
                Player p = ranking [i];
                if (i < TopRows || p == self)
                    rows.Add (new JsonObject {
                        ["position"] = i + 1,
                        ["score"] = p.HighScore,
                        ["self"] = p == self ? 1 : 0,
                        // As the game's server does, a player with no name is sent as the text "null".
                        ["name"] = p.Field ("playerName") ?? "null",
                        ["rewindCount"] = p.HighScoreRewindCount,
                    });
            }
            return rows;
        }
    }
}
