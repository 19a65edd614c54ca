/*
 * Sets up the admin host with interactive server-rendered components, a typed HttpClient behind
 * IApiService, scoped data services and one shared XulyId.
 */
using Admin.Components;
using Admin.Service;
using Admin.Service.IService;
using API.HeThong;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddRazorComponents()
    .AddInteractiveServerComponents();

// Relative endpoints such as MonAn resolve against ApiUrl; if that setting is absent, new Uri
// throws when the client is created.
builder.Services.AddHttpClient<IApiService, ApiService>(client => client.BaseAddress = new Uri(builder.Configuration["ApiUrl"]));
builder.Services.AddScoped<IChiTietMonAnService, ChiTietMonAnService>();
builder.Services.AddScoped<IMonAnService, MonAnService>();
builder.Services.AddScoped<IUploadService, UploadService>();
builder.Services.AddSingleton<XulyId>();

var app = builder.Build();

app.UseStaticFiles();
app.UseAntiforgery();

app.MapRazorComponents<App>()
    .AddInteractiveServerRenderMode();

app.Run();
