// Stand-in WebDriver server for the browsers and the device this machine lacks: geckodriver
// (Firefox), IEDriverServer.exe (Internet Explorer), safaridriver (Safari) and the WebDriver server
// of an Android device. It listens on loopback, on the port given as --port=N or --port N, under
// the URL base given as --url-base=/path, and hands each session to a chromedriver of its own,
// which runs Debian's Chromium headless. Requests and answers pass unchanged, but for the body of
// a new session, which asks for that Chromium.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;

string port = null;
string urlBase = string.Empty;
for (int i = 0; i < args.Length; i++)
{
    if (args[i].StartsWith("--port="))
    {
        port = args[i].Substring("--port=".Length);
    }
    else if ((args[i] == "--port") && (i + 1 < args.Length))
    {
        port = args[++i];
    }
    else if (args[i].StartsWith("--url-base="))
    {
        urlBase = args[i].Substring("--url-base=".Length).TrimEnd('/');
    }
}
if (port == null)
{
    Console.Error.WriteLine("usage: StandInServer --port=N [--url-base=/path]");
    return 2;
}

const string newSessionBody =
    "{\"capabilities\":{\"alwaysMatch\":{\"browserName\":\"chrome\"," +
    "\"goog:chromeOptions\":{\"args\":[\"--headless\",\"--no-sandbox\"]}}}}";

// the chromedriver of each session, by session id
var sessions = new ConcurrentDictionary<string, (Process Process, int Port)>();
var http = new HttpClient();

WebApplicationBuilder builder = WebApplication.CreateBuilder();
builder.Logging.SetMinimumLevel(LogLevel.Warning);
WebApplication app = builder.Build();
app.Urls.Add("http://127.0.0.1:" + port);

app.Run(async context =>
{
    string path = context.Request.Path.Value;
    if (path.StartsWith(urlBase))
    {
        path = path.Substring(urlBase.Length);
    }
    string[] parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
    string method = context.Request.Method;

    if (path == "/status")
    {
        await context.Response.WriteAsJsonAsync(new { value = new { ready = true, message = "stand-in ready" } });
    }
    else if (path == "/shutdown")
    {
        await context.Response.WriteAsJsonAsync(new { value = (object)null });
        foreach (var session in sessions.Values)
        {
            session.Process.Kill(true);
        }
        app.Lifetime.StopApplication();
    }
    else if ((method == "POST") && (path == "/session"))
    {
        int driverPort = freePort();
        Process driver = Process.Start("chromedriver", "--port=" + driverPort);
        await waitForStatus(driverPort);
        string answer = await forward(context, driverPort, path, newSessionBody);
        using (var json = System.Text.Json.JsonDocument.Parse(answer))
        {
            System.Text.Json.JsonElement value;
            if (json.RootElement.TryGetProperty("value", out value) && value.TryGetProperty("sessionId", out var id))
            {
                sessions[id.GetString()] = (driver, driverPort);
                return;
            }
        }
        driver.Kill(true);
    }
    else if ((parts.Length >= 2) && (parts[0] == "session") && sessions.TryGetValue(parts[1], out var session))
    {
        string body = await new StreamReader(context.Request.Body).ReadToEndAsync();
        await forward(context, session.Port, path, body);
        if ((method == "DELETE") && (parts.Length == 2))
        {
            sessions.TryRemove(parts[1], out _);
            session.Process.Kill(true);
            session.Process.WaitForExit();
        }
    }
    else
    {
        context.Response.StatusCode = 404;
        await context.Response.WriteAsJsonAsync(new { value = new { error = "invalid session id", message = "no session at " + path } });
    }
});

app.Run();
return 0;

// Sends the request on to the chromedriver at driverPort with the given body, writes its answer
// back unchanged, and gives that answer
async Task<string> forward(HttpContext context, int driverPort, string path, string body)
{
    var request = new HttpRequestMessage(new HttpMethod(context.Request.Method), "http://127.0.0.1:" + driverPort + path);
    if (body.Length > 0)
    {
        request.Content = new StringContent(body, Encoding.UTF8, "application/json");
    }
    HttpResponseMessage response = await http.SendAsync(request);
    string answer = await response.Content.ReadAsStringAsync();
    context.Response.StatusCode = (int)response.StatusCode;
    context.Response.ContentType = response.Content.Headers.ContentType?.ToString();
    await context.Response.WriteAsync(answer);
    return answer;
}

static int freePort()
{
    var listener = new TcpListener(IPAddress.Loopback, 0);
    listener.Start();
    int free = ((IPEndPoint)listener.LocalEndpoint).Port;
    listener.Stop();
    return free;
}

// Waits until the chromedriver at driverPort answers its status
async Task waitForStatus(int driverPort)
{
    for (int tries = 0; tries < 100; tries++)
    {
        try
        {
            if ((await http.GetAsync("http://127.0.0.1:" + driverPort + "/status")).IsSuccessStatusCode)
            {
                return;
            }
        }
        catch (HttpRequestException)
        {
        }
        await Task.Delay(100);
    }
}
