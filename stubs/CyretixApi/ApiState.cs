// Backend stand-in: the in-memory state of the API stand-in (Program.cs). It is loaded from
// seed.json, where every date is a day offset from today, so the data stays current.
using System.Security.Cryptography;
using System.Text.Json;

namespace CyretixApi;

public sealed class ApiState
{
    public List<Group> Groups { get; set; } = new();
    public List<User> Users { get; set; } = new();
    public List<Site> Sites { get; set; } = new();
    public List<Game> Games { get; set; } = new();
    public List<Block> Blocks { get; set; } = new();
    public List<Announcement> Announcements { get; set; } = new();
    public List<Email> Emails { get; set; } = new();
    public List<Account> Accounts { get; set; } = new();
    public List<Preference> Preferences { get; set; } = new();

    /// <summary>Device id to push token, per user id.</summary>
    public Dictionary<string, Dictionary<string, string>> Devices { get; } = new();

    private readonly Dictionary<string, (User User, DateTime ExpiresAt)> _accessTokens = new();
    private readonly Dictionary<string, User> _refreshTokens = new();
    private int _tokenLifetimeSeconds;
    private long _nextId = 100000;

    public static ApiState Load(string seedPath, int tokenLifetimeSeconds)
    {
        var state = JsonSerializer.Deserialize<ApiState>(File.ReadAllText(seedPath),
            new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
        state._tokenLifetimeSeconds = tokenLifetimeSeconds;
        foreach (var g in state.Games)
        {
            g.StartTime = At(g.Day, g.Start);
            g.EndTime = g.StartTime.AddMinutes(g.Minutes);
            foreach (var s in g.Slots.Where(s => s.PaidDay != null))
                s.PaidDate = At(s.PaidDay.Value, "00:00");
        }
        foreach (var b in state.Blocks)
        {
            b.StartTime = At(b.Day, b.Start);
            b.EndTime = At(b.Day, b.End);
        }
        foreach (var a in state.Announcements) a.Date = At(a.Day, a.Time);
        foreach (var e in state.Emails) e.Date = At(e.Day, e.Time);
        foreach (var a in state.Accounts)
        {
            foreach (var t in a.Transactions.Concat(a.Card?.Transactions ?? new())) t.Date = At(t.Day, "12:00");
        }
        return state;
    }

    /// <summary>Today plus the day offset at the given time, as a local time without zone.</summary>
    public static DateTime At(int day, string time) =>
        DateTime.SpecifyKind(DateTime.Today.AddDays(day), DateTimeKind.Unspecified).Add(TimeSpan.Parse(time));

    public static DateTime Now => new DateTime(DateTime.Now.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond);

    public long NextId() => ++_nextId;

    public User FindUser(string id) => Users.FirstOrDefault(u => u.Id == id);

    public object IssueTokens(User user)
    {
        var access = NewToken();
        var refresh = NewToken();
        _accessTokens[access] = (user, DateTime.UtcNow.AddSeconds(_tokenLifetimeSeconds));
        _refreshTokens[refresh] = user;
        return new { access_token = access, refresh_token = refresh, expires_in = _tokenLifetimeSeconds, token_type = "bearer" };
    }

    /// <summary>Gives the user of a refresh token and retires the token, or null.</summary>
    public User TakeRefreshToken(string refreshToken)
    {
        if (refreshToken == null || !_refreshTokens.Remove(refreshToken, out var user)) return null;
        return user;
    }

    /// <summary>The user of the first unexpired bearer token among the Authorization values.</summary>
    public User UserForAuthorization(IEnumerable<string> headerValues)
    {
        foreach (var part in headerValues.SelectMany(v => v.Split(',')).Select(v => v.Trim()).Reverse())
        {
            if (part.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)
                && _accessTokens.TryGetValue(part.Substring(7).Trim(), out var entry) && entry.ExpiresAt > DateTime.UtcNow)
                return entry.User;
        }
        return null;
    }

    private static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();

    public sealed class Group
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string AssignerId { get; set; }
        public Payer Payer { get; set; }
        public string Contract { get; set; }
    }

    public sealed class Payer
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
    }

    public sealed class User
    {
        public string Id { get; set; }
        public string Email { get; set; }
        /// <summary>Only officials who can sign in have one.</summary>
        public string Password { get; set; }
        public string FullName { get; set; }
        public string Title { get; set; }
        public bool HasPicture { get; set; }
        public List<string> Groups { get; set; } = new();
        public List<Phone> Phones { get; set; } = new();
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
    }

    public sealed class Phone
    {
        public string Type { get; set; }
        public string Number { get; set; }
    }

    public sealed class Site
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        /// <summary>User ids of the site's contacts.</summary>
        public List<string> Contacts { get; set; } = new();
    }

    public sealed class Game
    {
        public string Id { get; set; }
        public string Tag { get; set; }
        public string Group { get; set; }
        public string Home { get; set; }
        public string Away { get; set; }
        public int Day { get; set; }
        public string Start { get; set; }
        public int Minutes { get; set; }
        public string Status { get; set; }
        public string Sport { get; set; }
        public string Level { get; set; }
        public string Gender { get; set; }
        public string Site { get; set; }
        public string Subsite { get; set; }
        public int? Distance { get; set; }
        public decimal? GameFee { get; set; }
        public decimal? TravelFee { get; set; }
        public decimal? Perdiem { get; set; }
        /// <summary>Games with the same link id are accepted together.</summary>
        public string Link { get; set; }
        public bool Hold { get; set; }
        public bool NeedsReport { get; set; }
        /// <summary>The filed postgame report, null until one is filed.</summary>
        public Report Report { get; set; }
        public List<Slot> Slots { get; set; } = new();
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }

    public sealed class Slot
    {
        public string Id { get; set; }
        public string Position { get; set; }
        /// <summary>User id, "0" for an empty slot.</summary>
        public string Official { get; set; }
        /// <summary>Invitation status number (1 Pending, 2 Notified, 3 Accepted, 4 Confirmed, ...).</summary>
        public int Status { get; set; }
        /// <summary>Postgame attendance: 11 on time, 12 late, 13 no-show, 0 not reported.</summary>
        public int Attendance { get; set; }
        public int? PaidDay { get; set; }
        public DateTime? PaidDate { get; set; }
    }

    public sealed class Report
    {
        public string Home { get; set; }
        public string Away { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>One block of one official in one group; blocks with equal times, note and flags
    /// are answered as one block with several block/group ids.</summary>
    public sealed class Block
    {
        public long Id { get; set; }
        public string Official { get; set; }
        public string Group { get; set; }
        public int Day { get; set; }
        public string Start { get; set; }
        public string End { get; set; }
        public string Note { get; set; }
        public bool Firm { get; set; }
        public bool ReadOnly { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }

    public sealed class Announcement
    {
        public string Id { get; set; }
        public string Group { get; set; }
        public string PostedBy { get; set; }
        public int Day { get; set; }
        public string Time { get; set; }
        public string Text { get; set; }
        public DateTime Date { get; set; }
    }

    public sealed class Email
    {
        public string Id { get; set; }
        public string Source { get; set; }
        public string Group { get; set; }
        public List<string> To { get; set; } = new();
        public string From { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public int Day { get; set; }
        public string Time { get; set; }
        public DateTime Date { get; set; }
    }

    public sealed class Account
    {
        public string Number { get; set; }
        public string Owner { get; set; }
        public decimal Balance { get; set; }
        /// <summary>Null for an account without a debit card.</summary>
        public Card Card { get; set; }
        public List<Transaction> Transactions { get; set; } = new();
    }

    public sealed class Card
    {
        public decimal Available { get; set; }
        public List<Transaction> Transactions { get; set; } = new();
    }

    /// <summary>Signed amount: credits positive, debits negative.</summary>
    public sealed class Transaction
    {
        public string Id { get; set; }
        public int Day { get; set; }
        public decimal Amount { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public string Status { get; set; }
        public DateTime Date { get; set; }
    }

    public sealed class Preference
    {
        public string Id { get; set; }
        public string Official { get; set; }
        public string Type { get; set; }
        public bool Enabled { get; set; }
    }
}
