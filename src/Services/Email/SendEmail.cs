using System;
using System.Net.Mail;
using GalroNor.Models;
using PHCalculatrice.Services.Email;
using Xamarin.Forms;

[assembly: Dependency(typeof(SendEmail))]
namespace PHCalculatrice.Services.Email
{
    /// <summary>
    /// Sends the estimate and contact messages to the builder through the SMTP server named by the
    /// settings SMTP_HOST (default localhost) and SMTP_PORT (default 25). A failed send throws.
    /// </summary>
    public class SendEmail : ISendEmail
    {
        const string BuilderAddress = "info@builder.example";

        public void ConfirmPrice(string name, string email, string data)
        {
            Send(name, email, "Confirm Price", data);
        }

        public void ContactEmail(string name, string telephone, string email, string subject, string message)
        {
            Send(name, email, subject, "Name: " + name + "\nTelephone: " + telephone + "\nEmail: " + email + "\n\n" + message);
        }

        static void Send(string name, string email, string subject, string body)
        {
            var host = Environment.GetEnvironmentVariable("SMTP_HOST") ?? "localhost";
            var port = int.Parse(Environment.GetEnvironmentVariable("SMTP_PORT") ?? "25");
            using (var client = new SmtpClient(host, port))
            using (var mail = new MailMessage(new MailAddress(email, name), new MailAddress(BuilderAddress)) { Subject = subject, Body = body })
            {
                client.Send(mail);
            }
        }
    }
}
