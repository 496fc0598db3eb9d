/*
 * Runs the result and contact pages against a local exchange-rate feed and a local mail server.
 * xUnit builds a new instance of this class for every test and calls Dispose after it, so both
 * servers start fresh each time. The constructor writes a rates file, starts the feed on it,
 * routes every HttpClient through the feed by making it the default proxy, and publishes the mail
 * server's port in SMTP_PORT. Both of those settings are process-wide. Messages the server
 * receives are written to mails, which accumulates across every Use call within one test.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using netDumbster.smtp;
using Servers;
using Xunit;
using static PHCalculatrice.Tests.AppTests;

namespace PHCalculatrice.Tests
{
    /// <summary>
    /// The result pages with the exchange-rate feed and the builder's mailbox running on loopback,
    /// pointed at by the settings the start gives the app.
    /// </summary>
    public class CurrencyAndMailTests : IDisposable
    {
        /// <summary>
        /// A new temporary file per instance, which Dispose deletes.
        /// </summary>
        readonly string ratesFile = Path.GetTempFileName();
        readonly StringWriter mails = new StringWriter();
        readonly WebApplication feed;
        readonly SimpleSmtpServer mailbox;

        public CurrencyAndMailTests()
        {
            // Against the base, one CAD is 1.25 and one EUR 0.8: a CAD amount is 0.8 USD, 0.64 EUR.
            File.WriteAllText(ratesFile, "{\"disclaimer\":\"test\",\"license\":\"test\",\"timestamp\":1,\"base\":\"USD\",\"rates\":{\"CAD\":1.25,\"EUR\":0.8,\"USD\":1}}");
            feed = ExchangeRateFeed.Start(0, ratesFile);
            // Urls.First() gives the address the started feed listens on, and the proxy points at
            // that address.
            HttpClient.DefaultProxy = new WebProxy(feed.Urls.First());
            mailbox = Mailbox.Start(0, mails);
            Environment.SetEnvironmentVariable("SMTP_PORT", mailbox.Configuration.Port.ToString());
        }

        public void Dispose()
        {
            mailbox.Stop();
            feed.StopAsync().Wait();
            File.Delete(ratesFile);
        }

        /// <summary>
        /// Cuts from the last echo of the command, because commands such as "3" also appear inside
        /// the estimate scripts. The appended command is always the last one echoed.
        /// </summary>
        static string ScreenAfter(string transcript, string command) =>
            transcript.Substring(transcript.LastIndexOf("> " + command + "\n"));

        [Fact]
        public void TheCurrencyButtonsOfBothResultPagesConvertWithTheFeedRates()
        {
            var english = Use(EnglishEstimate.Concat(new[] { "3", "4" }).ToArray());
            // 555,000 CAD × 0.8 = 444,000 USD, and 555,000 × 0.64 = 355,200 EUR.
            Assert.Contains("label: $ 444,000\n", ScreenAfter(english, "3"));
            Assert.Contains("label: € 355,200\n", ScreenAfter(english, "4"));

            // 3,544,772.37 CAD in the French estimate.
            var french = Use(FrenchEstimate.Concat(new[] { "3", "4" }).ToArray());
            // 3,544,772.37 × 0.8 = 2,835,817.9, shown as 2,835,818; 3,544,772.37 × 0.64 =
            // 2,268,654.3, shown as 2,268,654.
            Assert.Contains("label: $ 2,835,818\n", ScreenAfter(french, "3"));
            Assert.Contains("label: € 2,268,654\n", ScreenAfter(french, "4"));

            // With the feed down, each page says so and keeps its figures.
            feed.StopAsync().Wait();
            english = ScreenAfter(Use(EnglishEstimate.Append("3").ToArray()), "3");
            // The alert comes straight after the command, and the page still shows the original
            // CAD total.
            Assert.StartsWith("> 3\n[alert] Alert: Exchange rates not available\n", english);
            Assert.Contains("label: $ 555,000\n", english);
            french = ScreenAfter(Use(FrenchEstimate.Append("3").ToArray()), "3");
            Assert.StartsWith("> 3\n[alert] Alerte: Taux de change non disponibles!\n", french);
            Assert.Contains("label: $ 3,544,772\n", french);
        }

        [Fact]
        public void EmailResultsOpensAMailtoWithTheSummaryOfTheAnswers()
        {
            var mailto = ScreenAfter(Use(EnglishEstimate.Append("5").ToArray()), "5");

            Assert.StartsWith("> 5\n[open] mailto:?subject=Custom Home Cost Calculator Results&body=", mailto);
            // The body carries the result page's figure lines, and each answer appears under its
            // question number.
            Assert.Contains("Cost to build Home, excluding cost of land\n$ 555,000\n", mailto);
            Assert.Contains("Answer 1\nEngineered Log Home (square logs)\n", mailto);
            Assert.Contains("Area = 2000 ft²\n", mailto);
        }

        [Fact]
        public void ConfirmPriceRefusesAnAddressWithoutADomainThenSendsTheEstimateToTheBuilder()
        {
            var transcript = Use(EnglishEstimate.Concat(new[] { "6", "2 Jo Tremblay", "4 jo@nodomain", "5 Canada", "6 Ontario", "7 Ottawa", "10" }).ToArray());
            // An address with no domain part is stopped by validation, so nothing reaches the mail
            // server.
            Assert.Contains("> 10\n[alert] Alert: Please enter a valid email!\n", transcript);
            Assert.Equal("", mails.ToString());

            var confirm = new[] { "6", "2 Jo Tremblay", "4 jo@example.com", "5 Canada", "6 Ontario", "7 Ottawa", "10" };
            transcript = Use(EnglishEstimate.Concat(confirm).ToArray());
            Assert.Contains("[alert] Confirmation: Email was sent successfully\n", transcript);
            var mail = mails.ToString();
            // Exactly one "[mail] from" line shows that the confirmation produced a single
            // message.
            Assert.Single(Regex.Matches(mail, @"\[mail\] from"));
            Assert.StartsWith("[mail] from: \"Jo Tremblay\" <jo@example.com>\n[mail] to: info@builder.example\n[mail] subject: Confirm Price\n", mail);
            Assert.Contains("City: Ottawa\n", mail);
            Assert.Contains("Cost to build Home, excluding cost of land\n$ 555,000\n", mail);

            // Confirming again from the result page sends the same message, with one contact block.
            Use(EnglishEstimate.Concat(confirm).Concat(confirm).ToArray());
            // mails still holds the first confirmation, so one earlier message plus two from this
            // run gives three. Each message contributes one City line, so an extra contact block
            // would raise the count.
            Assert.Equal(3, Regex.Matches(mails.ToString(), "City: Ottawa").Count);
            var confirmFr = new[] { "6", "2 Marie Roy", "4 marie@example.com", "5 Canada", "6 Quebec", "7 Gatineau", "10" };
            Use(FrenchEstimate.Concat(confirmFr).Concat(confirmFr).ToArray());
            // The French run adds two messages whose labels read Ville, so they are counted apart
            // from the English ones.
            Assert.Equal(2, Regex.Matches(mails.ToString(), "Ville: Gatineau").Count);
        }

        [Fact]
        public void ContactSendsOneMessageWithTheSubjectAndTheMessage()
        {
            var transcript = Use("5", "2 Sam Lee", "3 555-0101", "4 sam@example.com", "5 Visit", "6 Canada", "7 Ontario", "8 Perth", "10 When can we meet?", "11");

            Assert.Contains("[alert] Confirmation: Email was sent successfully\n", transcript);
            var mail = mails.ToString();
            Assert.Single(Regex.Matches(mail, @"\[mail\] from"));
            Assert.Contains("[mail] subject: Visit\n", mail);
            Assert.Contains("Telephone: 555-0101\n", mail);
            // The message text follows its label on a line of its own.
            Assert.Contains("Message : \nWhen can we meet?\n", mail);
        }
    }
}
