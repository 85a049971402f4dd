/*
 * Stands in for the company's HR server: every REST path the app calls, answered from state held
 * in memory. The state is a fresh copy of seed.json at each start and is changed by the calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace HRServer
{
    /// <summary>
    /// Answers each REST call from one in-memory JSON tree: the method and path pick a handler, the
    /// body is parsed as a JSON object, and the handler runs under a lock on the tree, which it may
    /// change. Unknown routes give 404; JSON, format and invalid-operation errors give 400; any
    /// other exception gives 500. Start fills the year and day placeholders of seed.json with dates
    /// relative to today, then listens and serves each request on its own task. Missing JSON nodes
    /// read as null, zero or false, except a required row, whose absence gives 400.
    /// </summary>
    public sealed class Server : IDisposable
    {
        private const string Service = "/BelraRa/rest/BelraRaService/";
        private static readonly string[] ProfileFields =
        {
            "Name", "NameExtra", "Street", "StreetExtra", "HouseNr", "PostCd", "Town", "CntryCd", "Phone", "Email",
            "BankName", "IbanNr", "BIC"
        };
        private static readonly JsonSerializerOptions _jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, Func<JsonObject, JsonNode>> _routes;
        private readonly JsonObject _seed;

        /// <summary>The listening address, ending in a slash.</summary>
        public string Url { get; }

        private Server(string url, JsonObject seed)
        {
            Url = url;
            _seed = seed;
            _routes = new Dictionary<string, Func<JsonObject, JsonNode>>
            {
                ["GET /BelraRa/rest/_oeping"] = Ping,
                ["GET " + Service + "_oeping"] = Ping,
                ["POST " + Service + "HR_UserLogin"] = Login,
                ["POST " + Service + "HR_ForgotPassword"] = ForgotPassword,
                ["POST " + Service + "HR_UserChangePassword"] = ChangePassword,
                ["POST " + Service + "HR_TranslateWord"] = d => Translate(d, "dsWord", "ttWord", "words", "WrdNr", "wrdNr", "wrdDescr"),
                ["POST " + Service + "HR_TranslateMess"] = d => Translate(d, "dsMess", "ttMess", "messages", "MessNr", "MessNr", "Descr"),
                ["POST " + Service + "HR_SessionLanguagesGet"] = d => Reply("dsSessionLanguages", "ttLanguage", All("languages", "LanCd", "Descr")),
                ["POST " + Service + "HR_UserDataGet"] = GetProfile,
                ["POST " + Service + "HR_UserDataSet"] = SetProfile,
                ["POST " + Service + "HR_UserLeavesGet"] = GetLeaves,
                ["POST " + Service + "HR_UserLeaveDeailGet"] = GetLeaveDetail,
                ["POST " + Service + "HR_UserLeaveDeailAttachContentGet"] = GetAttachContent,
                ["POST " + Service + "HR_UserLeaveDelete"] = DeleteLeave,
                ["POST " + Service + "HR_UserLeaveCreate"] = CreateLeave,
                ["POST " + Service + "HR_UserLeavesOverviewGet"] = GetOverview,
                ["POST " + Service + "HR_CountriesGet"] = d => Reply("dsCountries", "ttCountry", All("countries", "CntryCd", "Descr")),
                ["POST " + Service + "HR_TownsGet"] = GetTowns,
                ["POST " + Service + "HR_LeaveTypesGet"] = d => Reply("dsLeaveTypes", "ttLeaveType", All("leaveTypes", "LeaveCd", "Descr", "CanCreateYN")),
                ["POST " + Service + "HR_SystemDataGet"] = d => Reply("dsSysData", "ttSysData", Copy(_seed["logo"], "FileName", "FileContent")),
                ["POST " + Service + "HR_UserNewsGet"] = GetNews,
                ["POST " + Service + "HR_UserNewsSet"] = SetNewsRead,
                ["POST " + Service + "HR_UserNewsDelete"] = DeleteNews,
                ["POST " + Service + "HR_UserDeviceSet"] = SetDevice
            };
        }

        /// <summary>
        /// Loads a fresh copy of seed.json (next to the assembly) and listens on the url, e.g.
        /// http://127.0.0.1:5080; returns once listening.
        /// </summary>
        public static Server Start(string url)
        {
            var today = DateTime.Today;
            var text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json"))
                .Replace("{Y-1}", (today.Year - 1).ToString()).Replace("{Y}", today.Year.ToString());
            text = Regex.Replace(text, @"\{D-(\d+)\}", m => today.AddDays(-int.Parse(m.Groups[1].Value)).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            var seed = JsonNode.Parse(text, null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }).AsObject();

            var server = new Server(url.TrimEnd('/') + "/", seed);
            server._listener.Prefixes.Add(server.Url);
            server._listener.Start();
            _ = server.AcceptAsync();
            return server;
        }

        /// <summary>The push token last stored for the user (any device), or null.</summary>
        public string DeviceToken(string usrCd)
        {
            return (User(new JsonObject { ["UsrCd"] = usrCd })?["Devices"] as JsonObject)?.LastOrDefault().Value?.GetValue<string>();
        }

        public void Stop()
        {
            if (_listener.IsListening)
                _listener.Stop();
            _listener.Close();
        }

        public void Dispose()
        {
            Stop();
        }

        private async Task AcceptAsync()
        {
            while (_listener.IsListening)
            {
                try
                {
                    var context = await _listener.GetContextAsync();
                    _ = Task.Run(() => Serve(context));
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
            }
        }

        private void Serve(HttpListenerContext context)
        {
            var request = context.Request;
            var status = 404;
            JsonNode reply = null;
            if (_routes.TryGetValue(request.HttpMethod + " " + request.Url.AbsolutePath, out var handler))
            {
                try
                {
                    string body;
                    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    var data = string.IsNullOrWhiteSpace(body) ? new JsonObject() : JsonNode.Parse(body) as JsonObject ?? throw new JsonException("Not a JSON object");
                    lock (_seed)
                        reply = new JsonObject { ["response"] = handler(data) };
                    status = 200;
                }
                catch (Exception ex) when (ex is JsonException || ex is FormatException || ex is InvalidOperationException)
                {
                    status = 400;
                }
                catch (Exception ex)
                {
                    status = 500;
                    Console.Error.WriteLine(ex);
                }
            }

            var bytes = Encoding.UTF8.GetBytes(reply?.ToJsonString(_jsonOptions) ?? "");
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private JsonNode Ping(JsonObject data)
        {
            return new JsonObject { ["AppServerStatus"] = new JsonObject { ["PingStatus"] = true, ["ABLReturnVal"] = "HR server is running" } };
        }

        private JsonNode Login(JsonObject data)
        {
            var row = Row(data, "dsLogonUser", "ttLogonUser");
            var user = User(row);
            var ok = user != null && Str(user, "PassWord") == Str(row, "PassWord");
            var company = ok ? Find("companies", "CoCd", Str(user, "CoCd")) : null;
            return Reply("dsLogonUser", "ttLogonUser", new JsonObject
            {
                ["UsrCd"] = Str(user, "UsrCd") ?? Str(row, "UsrCd"),
                ["PassWord"] = ok ? Str(user, "PassWord") : null,
                ["LanCd"] = Str(user, "LanCd") ?? Lang(row),
                ["LogonCoCd"] = Str(company, "CoCd"),
                ["LogonCoName"] = Str(company, "Name"),
                ["ErrMess"] = ok ? "" : Text(Lang(row), "LoginRefused"),
                ["LoginSuccesYN"] = ok
            });
        }

        private JsonNode ForgotPassword(JsonObject data)
        {
            var row = Row(data, "dsForgotPassword", "ttForgotPassword");
            var user = User(row);
            var reply = Copy(row, "UsrCd", "LanCd");
            reply["ErrMess"] = user == null ? Text(Lang(row), "UnknownUser") : Text(Lang(row), "MailSent").Replace("$1", Str(user, "Email"));
            reply["MailSentSuccesYN"] = user != null;
            return Reply("dsForgotPassword", "ttForgotPassword", reply);
        }

        private JsonNode ChangePassword(JsonObject data)
        {
            var row = Row(data, "dsChangePassword", "ttChangePassword");
            var user = User(row);
            var newPassword = Str(row, "NewPassword");
            var error = user == null ? "UnknownUser"
                : Str(user, "PassWord") != Str(row, "OldPassword") ? "WrongPassword"
                : string.IsNullOrEmpty(newPassword) ? "EmptyPassword" : null;
            if (error == null)
                user["PassWord"] = newPassword;

            var reply = Copy(row, "UsrCd", "NewPassword");
            reply["ErrMess"] = Text(Lang(row), error ?? "PasswordChanged");
            reply["SetSuccesYN"] = error == null;
            return Reply("dsChangePassword", "ttChangePassword", reply);
        }

        /// <summary>Answers each asked number that the table holds for the asked language.</summary>
        private JsonNode Translate(JsonObject data, string ds, string list, string table, string nrIn, string nrOut, string textOut)
        {
            var rows = new List<JsonObject>();
            foreach (var asked in Rows(data, list))
            {
                var lanCd = Str(asked, "LanCd") ?? "";
                var text = Str(_seed[table][lanCd], Int(asked, nrIn).ToString());
                if (text != null)
                    rows.Add(new JsonObject { ["LanCd"] = lanCd, [nrOut] = Int(asked, nrIn), [textOut] = text });
            }
            return Reply(ds, list, rows.ToArray());
        }

        private JsonNode GetProfile(JsonObject data)
        {
            var row = Row(data, "dsUserData", "ttUserData");
            var user = User(row);
            var reply = Copy(user, new[] { "CoCd", "UsrCd", "LanCd" }.Concat(ProfileFields).ToArray());
            reply["Country"] = Str(Find("countries", "CntryCd", Str(user, "CntryCd")), "Descr");
            reply["ModificationSeqNr"] = Dec(user, "ModificationSeqNr");
            reply["RecordId"] = Int(user, "RecordId");
            reply["ErrMess"] = user == null ? Text(Lang(row), "UnknownUser") : "";
            return Reply("dsUserData", "ttUserData", reply);
        }

        /// <summary>Stores every non-null sent field when RecordId and ModificationSeqNr match.</summary>
        private JsonNode SetProfile(JsonObject data)
        {
            var row = Row(data, "dsUserData", "ttUserData");
            var user = User(row);
            var error = user == null ? "UnknownUser"
                : Int(row, "RecordId") != Int(user, "RecordId") || Dec(row, "ModificationSeqNr") != Dec(user, "ModificationSeqNr") ? "ProfileChanged" : null;
            if (error == null)
            {
                foreach (var field in ProfileFields.Where(f => row[f] != null))
                    user[field] = Str(row, field);
                if (Find("languages", "LanCd", Str(row, "LanCd")) != null)
                    user["LanCd"] = Str(row, "LanCd");
                user["ModificationSeqNr"] = Dec(user, "ModificationSeqNr") + 1;
            }

            return Reply("dsUserData", "ttUserData", new JsonObject
            {
                ["ModificationSeqNr"] = Dec(user, "ModificationSeqNr"),
                ["RecordId"] = Int(user, "RecordId"),
                ["ErrMess"] = error == null ? "" : Text(Lang(row), error),
                ["SetSuccesYN"] = error == null
            });
        }

        private JsonNode GetLeaves(JsonObject data)
        {
            var row = Row(data, "dsUserLeaves", "ttUserData");
            var lanCd = Lang(row);
            return Reply("dsUserLeaves", "ttEmployeeleave", LeavesOf(row, Int(row, "FilterYear")).Select(leave =>
            {
                var start = Date(leave, "StartDateTime");
                var stop = Date(leave, "StopDateTime");
                var reply = Copy(leave, "Descr", "EmployeeleaveSeqNr", "StartDateTime", "StopDateTime", "LeaveCd", "StatusCd", "RecordId", "CanDeleteYN");
                reply["Duration"] = IsPartDay(start, stop)
                    ? (stop - start).TotalHours.ToString("0.##", CultureInfo.InvariantCulture) + " " + Text(lanCd, "Hours")
                    : Days(start, stop).ToString("0.##", CultureInfo.InvariantCulture) + " " + Text(lanCd, Days(start, stop) == 1 ? "Day" : "Days");
                reply["LeaveCdText"] = Str(Find("leaveTypes", "LeaveCd", Str(leave, "LeaveCd")), "Descr");
                reply["StatusCdText"] = Text(lanCd, Str(leave, "StatusCd"));
                reply["AttachmentsYN"] = Rows(leave, "Attachments").Any();
                return reply;
            }).ToArray());
        }

        private JsonNode GetLeaveDetail(JsonObject data)
        {
            var row = Row(data, "dsUserLeaveDetail", "ttUserData");
            var leave = LeavesOf(row, 0).FirstOrDefault(l => Int(l, "RecordId") == Int(row, "RecordId"));
            return Reply("dsUserLeaveDetail", "ttEmployeeleaveattach", Rows(leave, "Attachments").Select(a => new JsonObject
            {
                ["DocumentSeqNr"] = Int(a, "DocumentSeqNr"),
                ["FileName"] = Str(a, "FileName"),
                ["FileSize"] = Convert.FromBase64String(Str(a, "FileContent")).Length.ToString()
            }).ToArray());
        }

        private JsonNode GetAttachContent(JsonObject data)
        {
            var row = Row(data, "dsEmployeeleaveattach", "ttUserData");
            return Reply("dsEmployeeleaveattach", "ttEmployeeleaveattach", LeavesOf(row, 0)
                .SelectMany(l => Rows(l, "Attachments"))
                .Where(a => Int(a, "DocumentSeqNr") == Int(row, "FilterDocumentSeqNr"))
                .Select(a => Copy(a, "FileName", "FileContent")).ToArray());
        }

        private JsonNode DeleteLeave(JsonObject data)
        {
            var row = Row(data, "dsEmployeeLeave", "ttUserData");
            var leave = LeavesOf(row, 0).FirstOrDefault(l => Int(l, "RecordId") == Int(row, "RecordId"));
            var error = leave == null ? "LeaveNotFound" : !Bool(leave, "CanDeleteYN") ? "CannotDelete" : null;
            if (error == null)
                _seed["leaves"].AsArray().Remove(leave);

            var reply = Copy(row, "CoCd", "RecordId", "LanCd", "UsrCd");
            reply["ErrMess"] = error == null ? "" : Text(Lang(row), error);
            reply["DeleteSuccesYN"] = error == null;
            return Reply("dsEmployeeLeave", "ttUserData", reply);
        }

        /// <summary>Stores a requested, deletable leave with its attachments once type and dates are valid.</summary>
        private JsonNode CreateLeave(JsonObject data)
        {
            var row = Row(data, "dsEmployeeLeave", "ttUserData");
            var leave = Row(data, "dsEmployeeLeave", "ttEmployeeleave");
            var files = Rows(data, "dsEmployeeLeave", "ttEmployeeleaveattach").ToList();
            files.ForEach(f => Convert.FromBase64String(Str(f, "FileContent") ?? ""));
            var user = User(row);
            var error = user == null ? "UnknownUser"
                : Find("leaveTypes", "LeaveCd", Str(leave, "LeaveCd")) == null ? "UnknownLeaveType"
                : leave["StartDateTime"] == null || leave["StopDateTime"] == null ? "DatesMissing"
                : Date(leave, "StartDateTime") > Date(leave, "StopDateTime") ? "StartAfterStop" : null;
            if (error == null)
            {
                var leaves = Rows(_seed, "leaves").ToList();
                var documentSeqNr = Max(leaves.SelectMany(l => Rows(l, "Attachments")), "DocumentSeqNr");
                var attachments = files.Select(f => new JsonObject
                {
                    ["DocumentSeqNr"] = ++documentSeqNr,
                    ["FileName"] = Str(f, "FileName"),
                    ["FileContent"] = Str(f, "FileContent") ?? ""
                }).ToArray();
                _seed["leaves"].AsArray().Add(new JsonObject
                {
                    ["RecordId"] = Max(leaves, "RecordId") + 1,
                    ["EmployeeleaveSeqNr"] = Max(leaves.Where(l => Str(l, "UsrCd") == Str(user, "UsrCd")), "EmployeeleaveSeqNr") + 1,
                    ["UsrCd"] = Str(user, "UsrCd"),
                    ["LeaveCd"] = Str(leave, "LeaveCd"),
                    ["Descr"] = Str(leave, "Descr"),
                    ["StartDateTime"] = Iso(Date(leave, "StartDateTime")),
                    ["StopDateTime"] = Iso(Date(leave, "StopDateTime")),
                    ["StatusCd"] = "REQ",
                    ["CanDeleteYN"] = true,
                    ["Attachments"] = new JsonArray(attachments)
                });
            }

            var reply = Copy(row, "CoCd", "LanCd", "UsrCd");
            reply["ErrMess"] = error == null ? "" : Text(Lang(row), error);
            reply["CreateSuccesYN"] = error == null;
            return Reply("dsEmployeeLeave", "ttUserData", reply);
        }

        /// <summary>Holiday allowance, taken and left, and day totals per leave type, for the leaves starting in FilterYear.</summary>
        private JsonNode GetOverview(JsonObject data)
        {
            var row = Row(data, "dsUserLeavesOverview", "ttUserData");
            var user = User(row);
            var leaves = LeavesOf(row, Int(row, "FilterYear")).ToList();
            decimal DaysOf(string leaveCd) => leaves.Where(l => Str(l, "LeaveCd") == leaveCd).Sum(l => Days(Date(l, "StartDateTime"), Date(l, "StopDateTime")));

            var allowance = Dec(user, "HolidaysPerYear");
            var taken = DaysOf(Str(_seed, "holidayLeaveCd"));
            var totals = Copy(row, "UsrCd", "CoCd", "LanCd");
            totals["ErrMess"] = user == null ? Text(Lang(row), "UnknownUser") : "";
            totals["FilterYear"] = Int(row, "FilterYear").ToString();
            totals["NbrOfHollidaysYear"] = allowance;
            totals["NbrOfHollidaysTaken"] = taken;
            totals["NbrOfHollidaysLeft"] = allowance - taken;
            return Wrap("dsUserLeavesOverview", new JsonObject
            {
                ["ttUserData"] = new JsonArray(totals),
                ["ttEmployeeleavesOverview"] = new JsonArray(Rows(_seed, "leaveTypes").Select(t => new JsonObject
                {
                    ["LeaveCd"] = Str(t, "LeaveCd"),
                    ["LeaveCdText"] = Str(t, "Descr"),
                    ["NbrOfDays"] = DaysOf(Str(t, "LeaveCd"))
                }).ToArray())
            });
        }

        /// <summary>Empty filters match all; post codes match from the start, town names anywhere.</summary>
        private JsonNode GetTowns(JsonObject data)
        {
            var row = Row(data, "dsTowns", "ttUserData");
            var country = Str(row, "FilterCntryCd") ?? "";
            var postCd = Str(row, "FilterPostCd") ?? "";
            var town = Str(row, "FilterTown") ?? "";
            return Reply("dsTowns", "ttTown", Rows(_seed, "towns")
                .Where(t => (country == "" || string.Equals(Str(t, "CntryCd"), country, StringComparison.OrdinalIgnoreCase))
                    && Str(t, "PostCd").StartsWith(postCd, StringComparison.OrdinalIgnoreCase)
                    && Str(t, "Town").Contains(town, StringComparison.OrdinalIgnoreCase))
                .Select(t =>
                {
                    var reply = Copy(t, "CntryCd", "PostCd", "Town");
                    reply["CntryCdText"] = Str(Find("countries", "CntryCd", Str(t, "CntryCd")), "Descr");
                    return reply;
                }).ToArray());
        }

        private JsonNode GetNews(JsonObject data)
        {
            var news = NewsOf(Row(data, "dsUserNews", "ttUserData")).OrderByDescending(n => Str(n, "CreDateTime")).ToList();
            return Wrap("dsUserNews", new JsonObject
            {
                ["ttEmployeenews"] = new JsonArray(news
                    .Select(n => Copy(n, "CreDateTime", "DescrHTML", "EmployeenewsSeqNr", "FitToScreenYN", "ReadYN", "RecordId", "Subject")).ToArray()),
                ["ttEmployeenewsattach"] = new JsonArray(news.SelectMany(n => Rows(n, "Attachments").Select(a =>
                {
                    var reply = Copy(a, "FileName", "FileContent");
                    reply["EmployeenewsSeqNr"] = Int(n, "EmployeenewsSeqNr");
                    return reply;
                })).ToArray())
            });
        }

        private JsonNode SetNewsRead(JsonObject data)
        {
            var row = Row(data, "dsUserNews", "ttUserData");
            var changes = Rows(data, "dsUserNews", "ttEmployeenews")
                .Select(c => (News: NewsOf(row).FirstOrDefault(n => Int(n, "RecordId") == Int(c, "RecordId")), Read: Bool(c, "ReadYN"))).ToList();
            var ok = changes.Count > 0 && changes.All(c => c.News != null);
            if (ok)
                changes.ForEach(c => c.News["ReadYN"] = c.Read);

            var reply = Copy(row, "CoCd", "LanCd", "UsrCd");
            reply["SetSuccesYN"] = ok;
            return Reply("dsUserNews", "ttUserData", reply);
        }

        private JsonNode DeleteNews(JsonObject data)
        {
            var row = Row(data, "dsUserNews", "ttUserData");
            var news = NewsOf(row).FirstOrDefault(n => Int(n, "RecordId") == Int(row, "RecordId"));
            if (news != null)
                _seed["news"].AsArray().Remove(news);

            var reply = Copy(row, "CoCd", "LanCd", "UsrCd", "RecordId");
            reply["ErrMess"] = news == null ? Text(Lang(row), "NewsNotFound") : "";
            reply["DeleteSuccesYN"] = news != null;
            return Reply("dsUserNews", "ttUserData", reply);
        }

        /// <summary>Keeps the push token per user and device id.</summary>
        private JsonNode SetDevice(JsonObject data)
        {
            var row = Row(data, "dsUserDevice", "ttUserDevice");
            var user = User(row);
            if (user != null)
                user["Devices"][Str(row, "DeviceId") ?? ""] = Str(row, "FireBaseToken");

            var reply = Copy(row, "CoCd", "LanCd", "UsrCd", "FireBaseToken", "DeviceId");
            reply["SetSuccesYN"] = user != null;
            reply["ErrMess"] = user == null ? Text(Lang(row), "UnknownUser") : "";
            return Reply("dsUserDevice", "ttUserDevice", reply);
        }

        private JsonObject User(JsonObject row)
        {
            return Rows(_seed, "users").FirstOrDefault(u => string.Equals(Str(u, "UsrCd"), Str(row, "UsrCd"), StringComparison.OrdinalIgnoreCase));
        }

        private IEnumerable<JsonObject> LeavesOf(JsonObject row, int year)
        {
            var usrCd = Str(User(row), "UsrCd");
            return Rows(_seed, "leaves")
                .Where(l => Str(l, "UsrCd") == usrCd && (year == 0 || Date(l, "StartDateTime").Year == year))
                .OrderBy(l => Date(l, "StartDateTime"));
        }

        private IEnumerable<JsonObject> NewsOf(JsonObject row)
        {
            var usrCd = Str(User(row), "UsrCd");
            return Rows(_seed, "news").Where(n => Str(n, "UsrCd") == usrCd);
        }

        private JsonObject Find(string list, string key, string value)
        {
            return Rows(_seed, list).FirstOrDefault(o => Str(o, key) == value);
        }

        private JsonObject[] All(string list, params string[] keys)
        {
            return Rows(_seed, list).Select(o => Copy(o, keys)).ToArray();
        }

        /// <summary>The row's language if the server has texts for it, else the user's, else ENG.</summary>
        private string Lang(JsonObject row)
        {
            var lanCd = new[] { Str(row, "LanCd"), Str(User(row), "LanCd") }.FirstOrDefault(l => l != null && _seed["texts"][l] != null);
            return lanCd ?? "ENG";
        }

        private string Text(string lanCd, string key)
        {
            return Str(_seed["texts"][lanCd], key);
        }

        /// <summary>Working days from start to stop; a stretch under 8 hours within one day counts as that part of a day.</summary>
        private static decimal Days(DateTime start, DateTime stop)
        {
            if (IsPartDay(start, stop))
                return Math.Round((decimal)(stop - start).TotalHours / 8, 2);
            decimal days = 0;
            for (var day = start.Date; day <= stop.Date; day = day.AddDays(1))
            {
                if (day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday)
                    days++;
            }
            return days;
        }

        private static bool IsPartDay(DateTime start, DateTime stop)
        {
            return start.Date == stop.Date && (stop - start).TotalHours > 0 && (stop - start).TotalHours < 8;
        }

        private static DateTime Date(JsonNode o, string key)
        {
            return DateTimeOffset.Parse(Str(o, key), CultureInfo.InvariantCulture).DateTime;
        }

        private static string Iso(DateTime date)
        {
            return date.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static string Str(JsonNode o, string key)
        {
            return o?[key]?.GetValue<string>();
        }

        private static int Int(JsonNode o, string key)
        {
            return o?[key] == null ? 0 : o[key].GetValue<int>();
        }

        private static decimal Dec(JsonNode o, string key)
        {
            return o?[key] == null ? 0 : o[key].GetValue<decimal>();
        }

        private static bool Bool(JsonNode o, string key)
        {
            return o?[key] != null && o[key].GetValue<bool>();
        }

        private static int Max(IEnumerable<JsonObject> rows, string key)
        {
            return rows.Select(r => Int(r, key)).DefaultIfEmpty().Max();
        }

        private static IEnumerable<JsonObject> Rows(JsonNode node, params string[] path)
        {
            foreach (var key in path)
                node = node?[key];
            return (node as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>();
        }

        private static JsonObject Row(JsonNode node, params string[] path)
        {
            return Rows(node, path).FirstOrDefault() ?? throw new JsonException("Missing " + string.Join(".", path));
        }

        private static JsonObject Copy(JsonNode source, params string[] keys)
        {
            var copy = new JsonObject();
            foreach (var key in keys)
                copy[key] = source?[key]?.DeepClone();
            return copy;
        }

        private static JsonObject Wrap(string ds, JsonObject inner)
        {
            return new JsonObject { [ds] = new JsonObject { [ds] = inner } };
        }

        private static JsonObject Reply(string ds, string list, params JsonObject[] rows)
        {
            return Wrap(ds, new JsonObject { [list] = new JsonArray(rows) });
        }
    }
}
