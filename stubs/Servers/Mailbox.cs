// Stand-in for the builder's mailbox: an SMTP server (netDumbster) on loopback only that prints
// each message it receives: from, to, subject and body.
using System.Net;
using System.Text;
using MimeKit;
using netDumbster.smtp;

namespace Servers
{
    public static class Mailbox
    {
        /// <summary>
        /// Starts the mailbox on the loopback port (0 picks a free one, see Configuration.Port).
        /// </summary>
        public static SimpleSmtpServer Start(int port, TextWriter output)
        {
            var server = Configuration.Configure().WithAddress(IPAddress.Loopback).WithPort(port).Build();
            server.MessageReceived += (sender, received) =>
            {
                var mail = MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(received.Message.Data)));
                lock (output)
                    output.WriteLine($"[mail] from: {mail.From}\n[mail] to: {mail.To}\n[mail] subject: {mail.Subject}\n{mail.TextBody}\n[mail] end");
            };
            return server;
        }
    }
}
