/*
 * Gives each page test two in-process hosts, the record API and the admin site, with the site's
 * container as bUnit's fallback so pages get the site's services. The site's IApiService client is
 * rerouted to the API host's in-memory handler, so the records seeded through Api are what the
 * pages load.
 */
extern alias StubApi;
using System.Net.Http.Json;
using Admin.Service;
using Admin.Service.IService;
using Bunit;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;

namespace Admin.Tests
{
    // Renders the site's pages with the services that Program.cs registers, over the API stand-in served in-process.
    public abstract class SiteTest : BunitContext
    {
        private readonly WebApplicationFactory<StubApi::Program> api = new();
        private readonly WebApplicationFactory<Program> site;
        protected readonly HttpClient Api;

        protected SiteTest()
        {
            site = new WebApplicationFactory<Program>().WithWebHostBuilder(host => host.ConfigureServices(services =>
                services.AddHttpClient<IApiService, ApiService>().ConfigurePrimaryHttpMessageHandler(() => api.Server.CreateHandler())));
            // This is a fallback only: services bUnit registers itself, such as the
            // NavigationManager that CurrentUri reads, are resolved first.
            Services.AddFallbackServiceProvider(site.Services.CreateScope().ServiceProvider);
            JSInterop.Mode = JSRuntimeMode.Loose;
            DefaultWaitTimeout = TimeSpan.FromSeconds(10);
            Api = api.CreateClient();
            // The trailing slash matters: "TheLoai" then resolves to /api/TheLoai rather than
            // replacing the last path segment.
            Api.BaseAddress = new Uri(Api.BaseAddress, "api/");
        }

        protected async Task Post(string name, params object[] records)
        {
            foreach (var record in records)
            {
                (await Api.PostAsJsonAsync(name, record)).EnsureSuccessStatusCode();
            }
        }

        protected string CurrentUri => Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>().Uri;

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            site.Dispose();
            api.Dispose();
        }
    }
}
