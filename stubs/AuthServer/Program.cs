// Stands in for the authentication server that the app's AuthServerData talks to (sign in, sign out,
// registration and the signed-in user's mobile servers). Users are kept in memory, seeded from
// users.json; mobile servers come from mobileservers.json. Listens on 127.0.0.1 only (setting Urls,
// or --urls on the command line).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Claims;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using AuthServer;

var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });

foreach (string url in (builder.Configuration["Urls"] ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
{
    if (new Uri(url).Host != IPAddress.Loopback.ToString())
    {
        throw new InvalidOperationException("The stand-in listens on 127.0.0.1 only, not " + url);
    }
}

// The app reads and writes the models' own property names (Newtonsoft), so names are kept as declared.
builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
builder.Services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme)
    .AddCookie(options =>
    {
        // An API answers 401/403 instead of redirecting to a login page.
        options.Events.OnRedirectToLogin = context => { context.Response.StatusCode = StatusCodes.Status401Unauthorized; return Task.CompletedTask; };
        options.Events.OnRedirectToAccessDenied = context => { context.Response.StatusCode = StatusCodes.Status403Forbidden; return Task.CompletedTask; };
    });
builder.Services.AddAuthorization();
// Sessions live as long as the process, like the users; nothing is written outside it.
builder.Services.AddDataProtection().UseEphemeralDataProtectionProvider();

var store = new Store(
    Store.Load<List<User>>(Path.Combine(builder.Environment.ContentRootPath, builder.Configuration["UsersFile"])),
    Store.Load<List<MobileServer>>(Path.Combine(builder.Environment.ContentRootPath, builder.Configuration["MobileServersFile"])));

var app = builder.Build();
app.UseAuthentication();
app.UseAuthorization();

app.MapPost("/api/ApplicationUsers/ApiLogin", async (HttpContext http, ApiLoginModel login) =>
{
    User user = store.FindUser(login.Username);
    if (user == null || user.Password != login.Password)
    {
        return Results.Json(new { message = "Invalid user name or password" }, statusCode: StatusCodes.Status401Unauthorized);
    }
    var identity = new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, user.Username) }, CookieAuthenticationDefaults.AuthenticationScheme);
    await http.SignInAsync(new ClaimsPrincipal(identity), new AuthenticationProperties { IsPersistent = login.RememberMe });
    return Results.Ok();
});

app.MapPost("/api/ApplicationUsers/ApiLogOff", async (HttpContext http) =>
{
    await http.SignOutAsync();
    return Results.Ok();
});

app.MapPost("/api/ApplicationUsers/VerifyUsername", ([FromBody] string username) =>
    store.FindUser(username) == null
        ? Results.Ok()
        : Results.Json(new { message = "User name is already taken" }, statusCode: StatusCodes.Status409Conflict));

app.MapPost("/api/ApplicationUsers/ApiRegister", (RegisterViewModel model) =>
{
    string error = store.Register(model);
    return error == null ? Results.Ok() : Results.Json(new { message = error }, statusCode: StatusCodes.Status400BadRequest);
});

app.MapGet("/api/MobileServers", (HttpContext http) => Results.Json(store.ServersOf(http.User.Identity.Name)))
    .RequireAuthorization();

// The app reads only Valid, whatever the status code.
app.MapPost("/api/MobileServers/VerifyGuid", ([FromBody] string guid) =>
    Guid.TryParse(guid, out Guid parsed) && store.FindServer(parsed) != null
        ? Results.Json(new { message = "Mobile server found", Valid = true, Status = "OK" })
        : Results.Json(new { message = "Unknown mobile server GUID", Valid = false, Status = "NotFound" }, statusCode: StatusCodes.Status404NotFound));

app.MapPut("/api/MobileServers/{id:int}", (int id, MobileServer server, HttpContext http) =>
{
    if (server.Id != id)
    {
        return Results.Json(new { message = "Id in the path and the body differ" }, statusCode: StatusCodes.Status400BadRequest);
    }
    return store.Update(http.User.Identity.Name, server)
        ? Results.Json(server)
        : Results.Json(new { message = "No such mobile server for this user" }, statusCode: StatusCodes.Status404NotFound);
}).RequireAuthorization();

app.Run();

namespace AuthServer
{
    /// <summary>
    /// Users and mobile servers in memory; every call takes the lock, Kestrel serves requests in parallel.
    /// </summary>
    public class Store
    {
        private static readonly JsonSerializerOptions FileOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true
        };

        private readonly object _lock = new object();
        private readonly List<User> _users;
        private readonly List<MobileServer> _servers;

        public Store(List<User> users, List<MobileServer> servers)
        {
            _users = users;
            _servers = servers;
        }

        public static T Load<T>(string path)
        {
            return JsonSerializer.Deserialize<T>(File.ReadAllText(path), FileOptions);
        }

        /// <summary>
        /// User names compare without regard to case, as the app's own check does.
        /// </summary>
        public User FindUser(string username)
        {
            lock (_lock)
            {
                return _users.FirstOrDefault(user => string.Equals(user.Username, username, StringComparison.OrdinalIgnoreCase));
            }
        }

        public MobileServer FindServer(Guid guid)
        {
            lock (_lock)
            {
                return _servers.FirstOrDefault(server => server.Guid == guid);
            }
        }

        /// <summary>
        /// Adds the user linked to the mobile server named by its GUID; returns the refusal text, or null when added.
        /// </summary>
        public string Register(RegisterViewModel model)
        {
            if (string.IsNullOrEmpty(model.Username) || string.IsNullOrEmpty(model.Password))
            {
                return "User name and password are required";
            }
            if (model.Password != model.ConfirmPassword)
            {
                return "The password and its confirmation differ";
            }
            lock (_lock)
            {
                if (_users.Any(user => string.Equals(user.Username, model.Username, StringComparison.OrdinalIgnoreCase)))
                {
                    return "User name is already taken";
                }
                MobileServer server = Guid.TryParse(model.MobileServerGuid, out Guid guid) ? _servers.FirstOrDefault(s => s.Guid == guid) : null;
                if (server == null)
                {
                    return "Unknown mobile server GUID";
                }
                _users.Add(new User
                {
                    Username = model.Username,
                    Password = model.Password,
                    Email = model.Email,
                    Name = model.Name,
                    Role = model.Role,
                    MobileServerIds = new List<int> { server.Id }
                });
                return null;
            }
        }

        public List<MobileServer> ServersOf(string username)
        {
            User user = FindUser(username);
            lock (_lock)
            {
                return _servers.Where(server => user != null && user.MobileServerIds.Contains(server.Id)).ToList();
            }
        }

        /// <summary>
        /// Replaces the stored record of one of the user's mobile servers.
        /// </summary>
        public bool Update(string username, MobileServer server)
        {
            User user = FindUser(username);
            lock (_lock)
            {
                int index = _servers.FindIndex(s => s.Id == server.Id);
                if (user == null || index < 0 || !user.MobileServerIds.Contains(server.Id))
                {
                    return false;
                }
                _servers[index] = server;
                return true;
            }
        }
    }

    public class User
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        public string Role { get; set; }
        public List<int> MobileServerIds { get; set; } = new List<int>();
    }

    /// <summary>
    /// Body of ApiLogin, as the app's ApiLoginModel.
    /// </summary>
    public class ApiLoginModel
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public bool RememberMe { get; set; }
    }

    /// <summary>
    /// Body of ApiRegister, as the app's RegisterViewModel.
    /// </summary>
    public class RegisterViewModel
    {
        public string Email { get; set; }
        public string Username { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
        public string MobileServerGuid { get; set; }
        public string Role { get; set; }
    }

    /// <summary>
    /// The app's MobileServer record without its client-side ParsedVersion; the app parses Version itself.
    /// </summary>
    public class MobileServer
    {
        public int Id { get; set; }
        public string MobileServerName { get; set; }
        public string MobileServerSoftwareVersion { get; set; }
        public int Port { get; set; }
        public string IpAddress { get; set; }
        public string Ipv6Address { get; set; }
        public string IpSTUNAddress { get; set; }
        public string LocalIpAddress { get; set; }
        public string ExtraExtra { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public Guid Guid { get; set; }
        public DateTime IpLastUpdatedDate { get; set; }
        public DateTime Ipv6UpdatedDate { get; set; }
        public DateTime IpSTUNLastUpdatedDate { get; set; }
        public DateTime LocalIpLastUpdatedDate { get; set; }
        public DateTime LastHeartbeatTime { get; set; }
        public string Version { get; set; }
        public bool UseLegacyConnection { get; set; }
        public List<JsonElement> MobileServerUpdateEvents { get; set; } = new List<JsonElement>();
        public List<JsonElement> MobileServerAccessedEvents { get; set; } = new List<JsonElement>();
    }
}
