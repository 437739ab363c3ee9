// Backend stand-in for the app's REST API, which can't be had: a small ASP.NET Core server with
// in-memory state seeded from seed.json. It serves the OAuth token call (POST /v2/token) and every
// call the app makes under /v3.8/, computing each answer from the state and the signed-in official.
// Start: dotnet run --project stubs/CyretixApi -- --urls http://127.0.0.1:5080
// and run the app with API_BASE_URL=http://127.0.0.1:5080. TOKEN_LIFETIME_SECONDS (default 3600)
// sets how long an access token lives.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;
using Regex = System.Text.RegularExpressions.Regex;
using static CyretixApi.ApiState;

namespace CyretixApi;

public static class Program
{
    private const int ContactsPageSize = 10;
    private const int PreviewLength = 120;
    private static readonly string[] NotificationTypes =
        { "GameChange", "GamePaid", "NewGameAssignment", "GroupAnnouncement", "GameReminder", "MassEmail", "PostGameReportReminder" };

    public static void Main(string[] args) => Build(args).Run();

    /// <summary>Builds the server with fresh state; args as for Main (e.g. --urls).</summary>
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
        var lifetime = int.TryParse(builder.Configuration["TOKEN_LIFETIME_SECONDS"], out var l) ? l : 3600;
        var state = ApiState.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"), lifetime);
        // Also a service, so a host that runs the server in its own process (the tests) can read it.
        builder.Services.AddSingleton(state);
        var app = builder.Build();
        var gate = new SemaphoreSlim(1);

        // One request at a time touches the state; every /v3.8/ call needs a valid bearer token.
        app.Use(async (ctx, next) =>
        {
            await gate.WaitAsync();
            try
            {
                if (ctx.Request.Path.StartsWithSegments("/v3.8"))
                {
                    var user = state.UserForAuthorization(ctx.Request.Headers.Authorization);
                    if (user == null)
                    {
                        ctx.Response.StatusCode = 401;
                        return;
                    }
                    ctx.Items["me"] = user;
                }
                await next();
            }
            finally
            {
                gate.Release();
            }
        });

        app.MapPost("/v2/token", async (HttpRequest req) =>
        {
            var form = req.HasFormContentType ? await req.ReadFormAsync() : null;
            User user = form?["grant_type"].ToString() switch
            {
                "password" => state.Users.FirstOrDefault(u => u.Password != null
                    && string.Equals(u.Email, form["username"], StringComparison.OrdinalIgnoreCase) && u.Password == form["password"]),
                "refresh_token" => state.TakeRefreshToken(form["refresh_token"]),
                _ => null
            };
            return user == null
                ? Results.Json(new { error = "invalid_grant" }, statusCode: 400)
                : Results.Json(state.IssueTokens(user));
        });

        var api = app.MapGroup("/v3.8");

        // Users and contacts
        api.MapGet("/user", (HttpContext ctx) =>
        {
            var me = Me(ctx);
            return Results.Json(new
            {
                _Id = me.Id,
                me.Email,
                Claims = new[] { new { Type = "name", Value = me.FullName }, new { Type = "role", Value = "official" } }
            });
        });

        api.MapGet("/groups", (HttpContext ctx) =>
            Results.Json(MyGroups(state, Me(ctx)).Select(g => new { _id = g.Id, g.Name })));

        api.MapPost("/users/getcontacts", (ContactsQuery q, HttpContext ctx) =>
        {
            var me = Me(ctx);
            var groups = me.Groups.Where(g => q.GroupId == null || g == q.GroupId.ToString()).ToList();
            if (groups.Count == 0) return Fail("You are not a member of this group.");
            var term = q.SearchTerm?.Trim() ?? "";
            var found = state.Users
                .Where(u => u != me && u.Groups.Intersect(groups).Any())
                .Where(u => u.FullName.Contains(term, StringComparison.OrdinalIgnoreCase)
                            || (u.Title ?? "").Contains(term, StringComparison.OrdinalIgnoreCase))
                .OrderBy(u => u.FullName).ToList();
            return Ok(new
            {
                GroupContacts = found.Skip((Math.Max(q.PageNumber, 1) - 1) * ContactsPageSize).Take(ContactsPageSize)
                    .Select(u => new { UserId = u.Id, u.HasPicture, u.FullName, u.Title }),
                ProfileImageUrl = ImageBase(ctx),
                ProfileImageExt = ".jpg",
                SilhouetteFileName = "silhouette.png",
                TotalContacts = found.Count
            });
        });

        api.MapGet("/users/getuser/{userId}", (string userId, HttpContext ctx) =>
        {
            var u = state.FindUser(userId);
            if (u == null) return Fail("User not found.");
            return Ok(new
            {
                UserId = u.Id, u.FullName, u.Title, u.Email, u.HasPicture,
                ProfileImageUrl = ImageBase(ctx) + (u.HasPicture ? u.Id + ".jpg" : "silhouette.png"),
                PhoneNumbers = u.Phones.Select(p => new { p.Type, p.Number }),
                u.Address1, u.Address2, u.City, u.State, u.PostalCode
            });
        });

        // Games
        // The app asks for all games (filter 2) and filters on the device, so every filter answers all.
        api.MapGet("/games/getschedule/{filter:int}", (HttpContext ctx) =>
        {
            var me = Me(ctx);
            return Ok(new
            {
                GamesList = MyGames(state, me).OrderBy(x => x.Game.StartTime).Select(x => new
                {
                    UniqueGameId = x.Game.Id,
                    GameStart = Text(x.Game.StartTime),
                    GameEnd = Text(x.Game.EndTime),
                    GameStatus = x.Game.Status,
                    LevelName = x.Game.Level,
                    SportName = x.Game.Sport,
                    SiteName = SiteOf(state, x.Game).Name,
                    SubSiteName = x.Game.Subsite,
                    MyStatus = x.Slot.Status,
                    NeedsPostgameReport = ReportPermission(x.Game, x.Slot) == 3,
                    IsHoldDate = x.Game.Hold,
                    x.Slot.PaidDate
                })
            });
        });

        api.MapGet("/games/getdetails/{gameId}", (string gameId, HttpContext ctx) =>
        {
            var me = Me(ctx);
            var (g, mine) = MyGames(state, me).FirstOrDefault(x => x.Game.Id == gameId);
            if (g == null) return Fail("Game not found.");
            var group = state.Groups.First(x => x.Id == g.Group);
            var site = SiteOf(state, g);
            return Ok(new
            {
                UniqueGameId = g.Id,
                GameId = g.Tag,
                HomeTeamName = g.Home,
                AwayTeamName = g.Away,
                GameStart = Text(g.StartTime),
                GameEnd = Text(g.EndTime),
                GameStatus = g.Status,
                MyStatus = mine.Status,
                Slots = g.Slots.Select(s => new
                {
                    PositionName = s.Position,
                    OfficialId = s.Official,
                    OfficialName = state.FindUser(s.Official)?.FullName,
                    OfficialStatus = s.Attendance
                }),
                AssignerId = group.AssignerId,
                AssignerName = state.FindUser(group.AssignerId)?.FullName,
                AssigningGroupName = group.Name,
                AssigningGroupId = group.Id,
                g.Sport, g.Level, g.Gender,
                SiteName = site.Name,
                SubsiteName = g.Subsite,
                Distance = g.Distance?.ToString(CultureInfo.InvariantCulture),
                site.Address1, site.Address2, site.City, site.State, site.PostalCode,
                SiteContacts = site.Contacts.Select(id => new { Id = id, Name = state.FindUser(id)?.FullName }),
                GameFee = Money(g.GameFee),
                TravelFee = Money(g.TravelFee),
                Perdiem = Money(g.Perdiem),
                PaidDate = mine.PaidDate?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                POIId = group.Payer?.Id,
                POIName = group.Payer?.Name,
                POITitle = group.Payer?.Title,
                UniqueSlotId = mine.Id,
                PositionName = mine.Position,
                GameReport = new { ActionStatus = ReportPermission(g, mine), HomeScore = g.Report?.Home, AwayScore = g.Report?.Away, g.Report?.Comment },
                IsHoldDate = g.Hold,
                HasContract = group.Contract != null
            });
        });

        api.MapPost("/games/accept/{slotId}", (string slotId, HttpContext ctx) =>
        {
            var me = Me(ctx);
            var (g, mine) = MyGames(state, me).FirstOrDefault(x => x.Slot.Id == slotId);
            if (g == null) return Fail("Game not found.");
            if (mine.Status is not (1 or 2)) return Fail("This game is not waiting for an answer.");
            // A linked game is accepted together with every linked game still waiting for an answer.
            var accepted = g.Link == null
                ? new List<(Game Game, Slot Slot)> { (g, mine) }
                : MyGames(state, me).Where(x => x.Game.Link == g.Link && x.Slot.Status is 1 or 2).ToList();
            accepted.ForEach(x => x.Slot.Status = 3);
            return Ok(new
            {
                AcceptedGameLinks = g.Link == null ? new object[0] : accepted.Select(x => (object)new
                {
                    RowId = x.Slot.Id,
                    UniqueGameId = x.Game.Id,
                    GroupId = x.Game.Group,
                    GameId = x.Game.Tag,
                    GameLinkId = x.Game.Link,
                    GameStatus = x.Game.Status,
                    SlotStatus = "Accepted",
                    UniqueSlotId = x.Slot.Id,
                    PositionId = x.Slot.Position,
                    OfficialId = me.Id
                }).ToArray()
            });
        });

        api.MapPost("/games/decline/{slotId}", (string slotId, HttpContext ctx) =>
        {
            var (g, mine) = MyGames(state, Me(ctx)).FirstOrDefault(x => x.Slot.Id == slotId);
            if (g == null) return Fail("Game not found.");
            if (g.StartTime <= ApiState.Now) return Fail("A game that has started can't be declined.");
            // The slot is opened up again, so the game leaves the official's schedule.
            mine.Official = "0";
            mine.Status = 0;
            return Ok();
        });

        api.MapGet("/games/geticallink", (string userid, HttpContext ctx) =>
            userid != Me(ctx).Id
                ? Results.StatusCode(403)
                : Results.Json($"webcal://{ctx.Request.Host}/ical/{Uri.EscapeDataString(userid)}.ics"));

        api.MapPost("/games/postgame/submit", (ReportBody body, HttpContext ctx) =>
        {
            var (g, mine) = MyGames(state, Me(ctx)).FirstOrDefault(x => x.Game.Id == body.UniqueGameId);
            if (g == null || ReportPermission(g, mine) != 3) return Fail("A postgame report can't be filed for this game.");
            if (!uint.TryParse(body.HomeScore, out _) || !uint.TryParse(body.AwayScore, out _))
                return Fail("Scores must be whole numbers.");
            g.Report = new Report { Home = body.HomeScore, Away = body.AwayScore, Comment = body.Comment };
            foreach (var o in body.Officials ?? new List<AttendanceBody>())
            {
                var slot = g.Slots.FirstOrDefault(s => s.Official == o.OfficialId && s.Official != "0");
                if (slot != null && int.TryParse(o.Status, out var status) && status is >= 11 and <= 13)
                    slot.Attendance = status;
            }
            return Ok();
        });

        api.MapGet("/groups/{groupId}/contract", (string groupId, HttpContext ctx) =>
        {
            var group = MyGroups(state, Me(ctx)).FirstOrDefault(g => g.Id == groupId);
            if (group?.Contract == null) return Fail("There is no contract for this group.");
            return Ok(new { group.Contract });
        });

        // Blocks
        api.MapPost("/blocks/getblocks", (BlockRange range, HttpContext ctx) =>
        {
            var me = Me(ctx);
            return Ok(new
            {
                Blocks = BlocksAnswer(state.Blocks.Where(b => b.Official == me.Id
                    && b.EndTime >= range.StartDate && b.StartTime <= range.EndDate))
            });
        });

        api.MapPost("/blocks/saveblocks", (SaveBlocksBody body, HttpContext ctx) =>
        {
            var me = Me(ctx);
            var ids = body.BlockAndGroupIds ?? new List<BlockGroupIds>();
            if (ids.Count == 0) return Fail("Choose at least one group.");
            if (ids.Any(i => !me.Groups.Contains(i.GroupId.ToString()))) return Fail("You are not a member of this group.");
            if (body.EndDate.TimeOfDay <= body.StartDate.TimeOfDay || body.EndDate.Date < body.StartDate.Date)
                return Fail("The end must come after the start.");
            var existing = ids.Where(i => i.BlockId != 0)
                .Select(i => state.Blocks.FirstOrDefault(b => b.Id == i.BlockId && b.Official == me.Id && !b.ReadOnly)).ToList();
            if (existing.Contains(null)) return Fail("Block not found.");
            // A block through a later date repeats daily at the same times.
            var saved = new List<Block>();
            for (var day = body.StartDate.Date; day <= body.EndDate.Date; day = day.AddDays(1))
            {
                foreach (var i in ids)
                {
                    var block = day == body.StartDate.Date && i.BlockId != 0
                        ? state.Blocks.First(b => b.Id == i.BlockId)
                        : new Block { Id = state.NextId(), Official = me.Id, Group = i.GroupId.ToString() };
                    if (!state.Blocks.Contains(block)) state.Blocks.Add(block);
                    block.StartTime = day + body.StartDate.TimeOfDay;
                    block.EndTime = day + body.EndDate.TimeOfDay;
                    block.Note = body.Note ?? "";
                    block.Firm = body.Firm;
                    saved.Add(block);
                }
            }
            return Ok(new { Blocks = BlocksAnswer(saved) });
        });

        api.MapPost("/blocks/deleteblocks", (DeleteBlocksBody body, HttpContext ctx) =>
        {
            var me = Me(ctx);
            var ids = (body.BlockIds ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            var blocks = ids.Select(id => state.Blocks.FirstOrDefault(b => b.Id.ToString() == id && b.Official == me.Id)).ToList();
            if (blocks.Contains(null)) return Fail("Block not found.");
            if (blocks.Any(b => b.ReadOnly)) return Fail("This block was set by an assigner and can't be deleted.");
            blocks.ForEach(b => state.Blocks.Remove(b));
            return Ok();
        });

        // Notifications
        api.MapPost("/notifications/updatedeviceinformation", (DeviceBody body, HttpContext ctx) =>
        {
            if (string.IsNullOrEmpty(body.DeviceId)) return Fail("A device id is required.");
            var me = Me(ctx);
            if (!state.Devices.TryGetValue(me.Id, out var devices)) state.Devices[me.Id] = devices = new();
            devices[body.DeviceId] = body.FirebaseToken;
            return Ok();
        });

        api.MapGet("/notifications/getPreferences/{userType}", (string userType, HttpContext ctx) =>
        {
            if (userType != "official") return Fail("Unknown user type.");
            var me = Me(ctx);
            return Ok(new
            {
                Preferences = state.Preferences.Where(p => p.Official == me.Id)
                    .Select(p => new { p.Id, NotificationType = p.Type, p.Enabled })
            });
        });

        api.MapPost("/notifications/savePreference", (PreferenceBody body, HttpContext ctx) =>
        {
            var me = Me(ctx);
            if (body.UserType != "official" || !NotificationTypes.Contains(body.NotificationType))
                return Fail("Unknown notification type.");
            var pref = state.Preferences.FirstOrDefault(p => p.Official == me.Id && p.Id == body.NotificationPreferenceId)
                       ?? state.Preferences.FirstOrDefault(p => p.Official == me.Id && p.Type == body.NotificationType);
            if (pref == null)
                state.Preferences.Add(pref = new Preference { Id = "NP" + state.NextId(), Official = me.Id, Type = body.NotificationType });
            pref.Enabled = body.Enabled;
            return Ok();
        });

        // Inbox
        api.MapGet("/emails/getEmailPreviews/{groupId}/{from}/{to}", (string groupId, string from, string to, HttpContext ctx) =>
        {
            if (!TryDate(from, out var start) || !TryDate(to, out var end)) return Fail("Dates must be given as M-d-yyyy.");
            var me = Me(ctx);
            return Ok(new
            {
                Emails = state.Emails
                    .Where(e => e.To.Contains(me.Id) && (groupId == "0" || e.Group == groupId) && e.Date >= start && e.Date < end.AddDays(1))
                    .OrderByDescending(e => e.Date)
                    .Select(e => new { e.Id, e.Date, e.From, e.Subject, e.Source, Body = Preview(e.Body), TruncatedMessage = PlainText(e.Body).Length > PreviewLength })
            });
        });

        api.MapPost("/emails/getEmail", (EmailQuery q, HttpContext ctx) =>
        {
            var me = Me(ctx);
            var e = state.Emails.FirstOrDefault(x => x.Id == q.Id && x.Source == q.Source && x.To.Contains(me.Id));
            if (e == null) return Fail("E-mail not found.");
            return Ok(new { e.Id, e.From, e.Subject, e.Body, e.Date });
        });

        api.MapGet("/announcements/getAnnouncements/{groupId}", (string groupId, HttpContext ctx) =>
        {
            var me = Me(ctx);
            return Ok(new
            {
                Announcements = state.Announcements
                    .Where(a => me.Groups.Contains(a.Group) && (groupId == "0" || a.Group == groupId))
                    .OrderByDescending(a => a.Date)
                    .Select(a => new { a.Id, Announcement = Preview(a.Text), GroupId = a.Group, DatePosted = a.Date, IsTruncated = PlainText(a.Text).Length > PreviewLength })
            });
        });

        api.MapGet("/announcements/{id}", (string id, HttpContext ctx) =>
        {
            var a = state.Announcements.FirstOrDefault(x => x.Id == id && Me(ctx).Groups.Contains(x.Group));
            if (a == null) return Fail("Announcement not found.");
            return Ok(new
            {
                a.Id,
                PostedBy = state.FindUser(a.PostedBy)?.FullName,
                Announcement = a.Text,
                Group = state.Groups.First(g => g.Id == a.Group).Name,
                a.Date
            });
        });

        // ZalroVo accounts
        api.MapGet("/zalroVo/accountbalances", (HttpContext ctx) =>
        {
            var me = Me(ctx);
            return Ok(new { ZalroVoBalances = state.Accounts.Where(a => a.Owner == me.Id).Select(a => new { AccountNumber = a.Number, a.Balance }) });
        });

        api.MapGet("/zalroVo/debitCardBalance/{accountNumber}", (string accountNumber, HttpContext ctx) =>
        {
            var account = MyAccount(state, Me(ctx), accountNumber);
            if (account == null) return Fail("Account not found.");
            if (account.Card == null) return Results.Json(new { IsSuccess = false, Message = "No debit card for this account." }, statusCode: 404);
            return Ok(new { AvailableBalance = account.Card.Available, CurrentBalance = account.Card.Available });
        });

        api.MapPost("/zalroVo/zalroVoTransactionHistory", (AccountHistoryQuery q, HttpContext ctx) =>
        {
            var account = MyAccount(state, Me(ctx), q.AccountNumber);
            if (account == null) return Fail("Account not found.");
            var page = int.TryParse(q.Page, out var p) && p > 0 ? p : 1;
            var quantity = int.TryParse(q.Quantity, out var n) && n > 0 ? n : 50;
            return Ok(new
            {
                Transactions = account.Transactions.OrderByDescending(t => t.Date).Skip((page - 1) * quantity).Take(quantity).Select(t => new
                {
                    TransactionId = t.Id,
                    t.Amount,
                    t.Description,
                    ExecutionDate = t.Date,
                    DebitCredit = t.Amount < 0 ? 1 : 0,
                    TransactionType = t.Type,
                    TransactionStatus = t.Status
                })
            });
        });

        api.MapPost("/zalroVo/debitCardTransactionHistory", (CardHistoryQuery q, HttpContext ctx) =>
        {
            var account = MyAccount(state, Me(ctx), q.AccountNumber);
            if (account?.Card == null) return Fail("No debit card for this account.");
            var from = TryIsoDate(q.FromDate) ?? DateTime.MinValue;
            var to = TryIsoDate(q.ToDate) ?? DateTime.MaxValue.Date;
            return Ok(new
            {
                Transactions = account.Card.Transactions.OrderByDescending(t => t.Date)
                    .Where(t => t.Date >= from && t.Date < to.AddDays(1))
                    .Take(q.NumberOfRecords > 0 ? q.NumberOfRecords : 50)
                    .Select(t => new
                    {
                        t.Amount,
                        TransactionType = t.Amount < 0 ? 1 : 0,
                        t.Description,
                        t.Date,
                        ReferenceNumber = t.Id,
                        TransactionStatus = t.Status
                    })
            });
        });

        api.MapPost("/zalroVo/transferFundsToDebit", (TransferBody body, HttpContext ctx) =>
            Transfer(state, Me(ctx), body, toCard: true));

        api.MapPost("/zalroVo/transferFundsToBankAccount", (TransferBody body, HttpContext ctx) =>
            Transfer(state, Me(ctx), body, toCard: false));

        return app;
    }

    private static IResult Transfer(ApiState state, User me, TransferBody body, bool toCard)
    {
        var account = MyAccount(state, me, body.AccountNumber);
        if (account == null) return Fail("Account not found.");
        if (toCard && account.Card == null) return Fail("No debit card for this account.");
        if (body.Amount <= 0) return Fail("The amount must be more than zero.");
        if (body.Amount > account.Balance)
            return Fail($"The amount exceeds the available balance of {account.Balance.ToString("0.00", CultureInfo.InvariantCulture)}.");
        account.Balance -= body.Amount;
        account.Transactions.Add(new Transaction
        {
            Id = "T" + state.NextId(), Date = ApiState.Now, Amount = -body.Amount, Type = "Transfer",
            Description = toCard ? "Transfer to debit card" : "Transfer to bank account",
            Status = toCard ? "Completed" : "Pending"
        });
        if (toCard)
        {
            account.Card.Available += body.Amount;
            account.Card.Transactions.Add(new Transaction
            {
                Id = "C" + state.NextId(), Date = ApiState.Now, Amount = body.Amount, Type = "Transfer",
                Description = "Transfer from ZalroVo account " + account.Number, Status = "Completed"
            });
        }
        return Ok();
    }

    private static User Me(HttpContext ctx) => (User)ctx.Items["me"];

    private static IEnumerable<Group> MyGroups(ApiState state, User me) => state.Groups.Where(g => me.Groups.Contains(g.Id));

    private static IEnumerable<(Game Game, Slot Slot)> MyGames(ApiState state, User me) =>
        state.Games.SelectMany(g => g.Slots.Where(s => s.Official == me.Id).Select(s => (g, s)));

    private static Account MyAccount(ApiState state, User me, string number) =>
        state.Accounts.FirstOrDefault(a => a.Owner == me.Id && a.Number == number);

    private static Site SiteOf(ApiState state, Game g) => state.Sites.First(s => s.Id == g.Site);

    /// <summary>1 none, 2 read-only (filed), 3 edit (due: the game is over and the official took it).</summary>
    private static int ReportPermission(Game g, Slot mine) =>
        g.Report != null ? 2 : g.NeedsReport && g.EndTime < ApiState.Now && mine.Status is 3 or 4 ? 3 : 1;

    private static IEnumerable<object> BlocksAnswer(IEnumerable<Block> blocks) =>
        blocks.GroupBy(b => (b.StartTime, b.EndTime, b.Note, b.Firm, b.ReadOnly)).OrderBy(x => x.Key.StartTime).Select(x => new
        {
            x.Key.StartTime,
            x.Key.EndTime,
            BlockAndGroupIds = x.Select(b => new { BlockId = b.Id, GroupId = long.Parse(b.Group) }),
            x.Key.Note,
            x.Key.ReadOnly,
            x.Key.Firm
        });

    private static string ImageBase(HttpContext ctx) => $"{ctx.Request.Scheme}://{ctx.Request.Host}/images/profiles/";

    private static string Text(DateTime d) => d.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);

    private static string Money(decimal? amount) => amount?.ToString("0.00", CultureInfo.InvariantCulture);

    private static string PlainText(string html) =>
        System.Net.WebUtility.HtmlDecode(Regex.Replace(html ?? "", @"(<[^>]+>|\s)+", " ")).Trim();

    private static string Preview(string text)
    {
        var plain = PlainText(text);
        return plain.Length > PreviewLength ? plain.Substring(0, PreviewLength) + "…" : plain;
    }

    private static bool TryDate(string text, out DateTime date) =>
        DateTime.TryParseExact(text, "M-d-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date);

    private static DateTime? TryIsoDate(string text) =>
        DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : null;

    /// <summary>A successful answer: the body's properties plus the shared envelope.</summary>
    private static IResult Ok(object body = null)
    {
        var node = body == null ? new JsonObject() : JsonSerializer.SerializeToNode(body).AsObject();
        node["IsSuccess"] = true;
        node["Message"] = null;
        return Results.Json(node);
    }

    private static IResult Fail(string message) => Results.Json(new { IsSuccess = false, Message = message });

    public sealed record ContactsQuery(int PageNumber, int? GroupId, string SearchTerm);
    public sealed record AttendanceBody(string OfficialId, string Status);
    public sealed record ReportBody(string UniqueGameId, string HomeScore, string AwayScore, string Comment, List<AttendanceBody> Officials);
    public sealed record BlockRange(DateTime StartDate, DateTime EndDate);
    public sealed record BlockGroupIds(long BlockId, long GroupId);
    public sealed record SaveBlocksBody(DateTime StartDate, DateTime EndDate, List<BlockGroupIds> BlockAndGroupIds, string Note, bool Firm);
    public sealed record DeleteBlocksBody(string BlockIds);
    public sealed record DeviceBody(string DeviceId, string FirebaseToken);
    public sealed record PreferenceBody(string NotificationPreferenceId, string NotificationType, string UserType, bool Enabled);
    public sealed record EmailQuery(string Source, string Id);
    public sealed record AccountHistoryQuery(string AccountNumber, string Page, string Quantity);
    public sealed record CardHistoryQuery(string AccountNumber, int NumberOfRecords, string FromDate, string ToDate);
    public sealed record TransferBody(string AccountNumber, decimal Amount, bool NoFee);
}
