// Stand-in server for the three outside APIs that BELMEREL calls (海渤, 宁康 and 悠技), which
// can't be reached here. It listens on 127.0.0.1 at the port given as its argument, answers on
// the same paths as the real addresses, and computes every answer from data.json beside it and
// from what the request carries. Point HB_URL, NK_URL and YJ_URL at it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiStub
{
    class Program
    {
        static JObject Data;
        /// <summary>宁康 login tokens, and each sub-token with its token and supplier.</summary>
        static HashSet<string> Tokens = new HashSet<string>();
        static Dictionary<string, (string Token, JToken Stub)> SubTokens = new Dictionary<string, (string, JToken)>();
        static List<JObject> Orders = new List<JObject>();
        static int NextId = 1;

        static void Main(string[] args)
        {
            Data = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.Write("listening on 127.0.0.1:" + args[0] + "\n");
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                int status;
                JToken answer;
                try
                {
                    string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    (status, answer) = Answer(ctx.Request, body);
                }
                catch (Exception ex)
                {
                    (status, answer) = (400, Error(ex.Message));
                }
                byte[] bs = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json;charset=utf-8";
                ctx.Response.OutputStream.Write(bs, 0, bs.Length);
                ctx.Response.Close();
            }
        }

        static JObject Error(string message)
        {
            return new JObject { ["error"] = message };
        }

        static (int, JToken) Answer(HttpListenerRequest req, string body)
        {
            string path = req.Url.AbsolutePath;
            if (path == "/api/General/PostSDW") return HB(req, body);
            if (path == "/api/ds/v1/receive/subscribe") return YJ(req, body);
            if (path.StartsWith("/api/v2/")) return NK(req.HttpMethod, path.Substring(8).Split('/'), body);
            return (404, Error("no such path " + path));
        }

        /// <summary>海渤: records by bill, by container or by vessel and voyage.</summary>
        static (int, JToken) HB(HttpListenerRequest req, string body)
        {
            JToken hb = Data["hb"];
            string customer = (string)hb["customer"];
            JToken q = JArray.Parse(body)[0];
            if (req.QueryString["customer"] != customer || req.QueryString["KeyId"] != (string)hb["keyId"] || (string)q["发送方"] != customer)
                return (401, Error("unknown customer or KeyId"));
            Func<JToken, bool> match;
            switch ((string)q["FILETYPE"])
            {
                case "BILLNO": match = b => (string)b["提单号"] == (string)q["提单号"]; break;
                case "CONTAINER": match = b => b["集装箱"].Any(c => (string)c["箱号"] == (string)q["箱号"]); break;
                case "SCHEDULE": match = b => (string)b["船名"] == (string)q["船名"] && (string)b["航次"] == (string)q["航次"]; break;
                default: return (400, Error("unknown FILETYPE " + q["FILETYPE"]));
            }
            return (200, new JArray(hb["bills"].Where(match)));
        }

        /// <summary>宁康: login, sub-token, the lists, and export orders.</summary>
        static (int, JToken) NK(string method, string[] p, string body)
        {
            JToken nk = Data["nk"];
            string route = method + " " + string.Join("/", p);
            if (route == "POST authContextsPublic")
            {
                JObject login = JObject.Parse(body);
                if ((string)login["phoneNo"] != (string)nk["account"]["phoneNo"] || (string)login["password"] != (string)nk["account"]["password"])
                    return (401, Error("wrong phoneNo or password"));
                string token = Guid.NewGuid().ToString("N");
                Tokens.Add(token);
                return (200, new JObject { ["token"] = token });
            }
            if (route == "GET containerSizes/public")
                return (200, new JObject { ["_embedded"] = new JObject { ["containerSizeList"] = nk["containerSizes"] } });
            if (route == "GET containerKinds/public")
                return (200, new JObject { ["_embedded"] = new JObject { ["containerKindList"] = nk["containerKinds"] } });
            if (p[0] != "authContexts" || p.Length < 3) return (404, Error("no such path " + route));
            if (!Tokens.Contains(p[1])) return (401, Error("unknown token"));

            string rest = method + " " + string.Join("/", p.Skip(2));
            if (rest == "GET employerCompanies/public") return (200, nk["companies"]);
            if (rest == "POST stubContextsPublic")
            {
                string id = (string)JObject.Parse(body)["stubCompanyId"];
                JToken stub = nk["stubCompanies"].FirstOrDefault(s => (string)s["id"] == id);
                if (stub == null) return (404, Error("unknown stubCompanyId " + id));
                string sub = Guid.NewGuid().ToString("N");
                SubTokens[sub] = (p[1], stub);
                return (200, new JObject { ["token"] = sub });
            }
            if (p.Length < 6 || p[2] != "stubContexts" || p[4] != "truck") return (404, Error("no such path " + route));
            if (!SubTokens.TryGetValue(p[3], out var context) || context.Token != p[1]) return (401, Error("unknown sub-token"));

            rest = method + " " + string.Join("/", p.Skip(5));
            if (rest == "GET candidateFxCompaniesPublic") return (200, nk["fxCompanies"]);
            if (p.Length == 9 && method == "POST" && p[5] == "candidateFxCompanies" && p[7] == "exportFxOrders" && p[8] == "public")
            {
                JToken fx = nk["fxCompanies"].FirstOrDefault(f => (string)f["id"] == p[6]);
                if (fx == null) return (400, Error("not a candidate fxCompany " + p[6]));
                JObject o = JObject.Parse(body);
                JArray pairs = new JArray();
                foreach (JToken pair in o["typeCountPairs"])
                {
                    if (!nk["containerKinds"].Any(k => (string)k["name"] == (string)pair["kind"]) || !nk["containerSizes"].Any(s => (string)s["name"] == (string)pair["size"]))
                        return (400, Error("unknown kind or size " + pair["kind"] + pair["size"]));
                    pairs.Add(new JObject { ["id"] = NextId++, ["count"] = pair["count"], ["kind"] = pair["kind"], ["size"] = pair["size"] });
                }
                JObject order = new JObject
                {
                    ["id"] = NextId++,
                    ["status"] = nk["newOrderStatus"],
                    ["billNo"] = o["billNo"],
                    ["vessel"] = o["vessel"],
                    ["voyage"] = o["voyage"],
                    ["customerRemarks"] = o["customerRemarks"],
                    ["customerSideNo"] = o["customerSideNo"],
                    ["typeCountPairs"] = pairs,
                    ["fxCompany"] = new JObject { ["id"] = fx["id"], ["name"] = fx["abbrName"] },
                    ["createdCompany"] = context.Stub,
                    ["orderFees"] = nk["orderFees"],
                    ["createdDateTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                };
                Orders.Add(order);
                return (200, order);
            }
            return (404, Error("no such path " + route));
        }

        /// <summary>悠技: the records of the serviceName that match the first entry of data.</summary>
        static (int, JToken) YJ(HttpListenerRequest req, string body)
        {
            JToken yj = Data["yj"];
            JObject q = JObject.Parse(body);
            if (req.Headers["Authorization"] != (string)yj["authorization"] || (string)q["customerNo"] != (string)yj["customerNo"])
                return (401, Error("unknown Authorization or customerNo"));
            string service = (string)q["serviceName"];
            JToken d = q["data"][0];
            JToken records = yj["services"][service];
            if (records == null)
                return (200, new JObject { ["code"] = "404", ["message"] = "unknown serviceName " + service, ["data"] = new JArray() });
            string[] keys = service == "getExPreNewBillDetail" ? new[] { "billNo", "vslName", "voyage", "messageId" } : new[] { "billNo" };
            JArray found = new JArray(records.Where(r => keys.All(k => (string)r[k] == (string)d[k])));
            return (200, new JObject { ["code"] = "200", ["message"] = "success", ["data"] = found });
        }
    }
}
