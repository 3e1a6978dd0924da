// Stand-in for the maker's online services, for development on this machine: it listens on every Development
// address that the parts name, works out each answer from the request and the data files beside it, and keeps
// what it receives in received/. Start it with `dotnet run --project stubs/OnlineServices`.
using OnlineServices;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseUrls("http://localhost:62279", "http://localhost:62233", "http://localhost:62280", "http://localhost:62281", "http://localhost:62282");
var app = builder.Build();

app.MapGroup("").RequireHost("*:62279").MapEmailGateway();
app.MapGroup("").RequireHost("*:62233").MapBugFixService();
app.MapGroup("").RequireHost("*:62280").MapErrorReporting();
app.MapGroup("").RequireHost("*:62281").MapSingleSignOn();
app.MapGroup("").RequireHost("*:62282").MapCompanyInfo();
app.MapGroup("").RequireHost("*:62282").MapProductIdentification();
app.MapGroup("").RequireHost("*:62282").MapUpdateService();

app.Run();
