// Stand-in for the exchange-rate feed: answers /latest.json with the rates file it keeps, read at
// each request, over HTTP on loopback only; anything else is a 404. The app reaches it through
// its http_proxy setting, so the request names exchange-rates.example in absolute form.
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace Servers
{
    public static class ExchangeRateFeed
    {
        /// <summary>
        /// Starts the feed on the loopback port (0 picks a free one, see Urls).
        /// </summary>
        public static WebApplication Start(int port, string ratesFile)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, port));
            var feed = builder.Build();
            feed.MapGet("/latest.json", () => Results.Text(File.ReadAllText(ratesFile), "application/json"));
            feed.StartAsync().Wait();
            return feed;
        }
    }
}
