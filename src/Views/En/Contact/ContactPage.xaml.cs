/*
 * Collects a contact form's fields, checks them in order and stops with an alert at the first one
 * that fails, then builds a message body in the shared App.stringBuilder. That body goes, with the
 * sender details, to the platform's ISendEmail implementation. Cancel pushes a new MainPage, while
 * a successful send pops this page. The remaining handlers hand fixed URIs to the device to open.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using GalroNor.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroNor.Views.En.Contact
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactPage : ContentPage
    {
        public ContactPage()
        {
            InitializeComponent();
        }

        private async void OnCancel_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new MainPage());
        }

        private async void OnConfirm_OnClicked(object sender, EventArgs e)
        {
            // IsNullOrWhiteSpace also rejects input made only of spaces, so "   " counts as no
            // name.
            if (string.IsNullOrWhiteSpace(name.Text))

            {
                await DisplayAlert("Alert", "Please enter your name!", "OK");
                return;
            }

            if (string.IsNullOrWhiteSpace(emailAddress.Text))
            {
                await DisplayAlert("Alert", "Please enter a valid email!", "OK");
                return;
            }

            if (string.IsNullOrWhiteSpace(country.Text) ||
                string.IsNullOrWhiteSpace(province.Text) ||
                string.IsNullOrWhiteSpace(city.Text))
            {
                await DisplayAlert("Alert", "Country, province and city are mandatory!", "OK");
                return;
            }

            if (!string.IsNullOrWhiteSpace(emailAddress.Text))
            {
                var isMatch = Regex.IsMatch(emailAddress.Text,
                    @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9_\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$",
                    RegexOptions.IgnoreCase);
                if (!isMatch)
                {
                    await DisplayAlert("Alert", "Please enter a valid email!", "OK");
                    return;
                }

                if (!string.IsNullOrWhiteSpace(name.Text) &
                    isMatch &
                    !string.IsNullOrWhiteSpace(country.Text) &
                    !string.IsNullOrWhiteSpace(province.Text) &
                    !string.IsNullOrWhiteSpace(city.Text))
                {
                    try
                    {
                        // A fresh builder for each send keeps an earlier message's text out of
                        // this body.
                        App.stringBuilder = new StringBuilder();
                        App.stringBuilder.AppendLine("Country: " + country.Text);
                        App.stringBuilder.AppendLine("Province/State: " + province.Text);
                        App.stringBuilder.AppendLine("City: " + city.Text);
                        // An empty region prints as "Not Available"; phone and subject are passed
                        // on as entered, without checks.
                        App.stringBuilder.AppendLine("Region: " + (string.IsNullOrEmpty(region.Text)
                                                         ? "Not Available"
                                                         : region.Text));
                        App.stringBuilder.AppendLine();
                        App.stringBuilder.AppendLine("Message : ");
                        App.stringBuilder.AppendLine(message.Text);
                        // Any exception from resolving or calling the service lands in the catch
                        // below, which shows a failure alert and keeps the user on this page.
                        DependencyService.Get<ISendEmail>().ContactEmail(
                            name.Text, Phone.Text, emailAddress.Text, subject.Text, App.stringBuilder.ToString());
                        btnsend.IsEnabled = false;
                        await DisplayAlert("Confirmation", "Email was sent successfully", "OK");
                        btnsend.IsEnabled = true;
                        // Returns to the page beneath.
                        await Navigation.PopAsync();
                    }
                    catch (Exception)
                    {
                        await DisplayAlert("Alert", "Email not sent", "OK");
                        btnsend.IsEnabled = true;
                    }
                }
            }
        }

        private void OnFacebook_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://www.facebook.com/examplebuilder/"));
        }

        private void OnCysaTix_Clicked(object sender, EventArgs e)
        {
            // The subject parameter is empty, so the mail app opens a draft with no subject.
            Device.OpenUri(new Uri("mailto:info@builder.example?subject="));
        }

        private void OnWebSite_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("http://www.builder.example/index.php"));
        }
    }
}
