// Stand-in for the exchange-rate feed (HTTP) and the builder's mailbox (SMTP), both on loopback
// only, until stopped. Arguments: [HTTP port, 8089] [SMTP port, 2525] [rates file, latest.json].
using Microsoft.Extensions.Hosting;
using Servers;

var httpPort = args.Length > 0 ? int.Parse(args[0]) : 8089;
var smtpPort = args.Length > 1 ? int.Parse(args[1]) : 2525;
var ratesFile = args.Length > 2 ? args[2] : "latest.json";

using var mailbox = Mailbox.Start(smtpPort, Console.Out);
var feed = ExchangeRateFeed.Start(httpPort, ratesFile);
Console.WriteLine($"[servers] exchange-rate feed on HTTP port {httpPort}, builder's mailbox on SMTP port {smtpPort}");
await feed.WaitForShutdownAsync();
