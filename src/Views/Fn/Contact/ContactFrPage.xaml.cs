/*
 * French-language contact form page that checks the user's entries and passes a composed message
 * to a platform email service, plus buttons that open external links. The confirm handler
 * validates the fields one at a time and reports only the first problem. It then builds the
 * message body in the shared App.stringBuilder and calls the ISendEmail implementation resolved
 * through DependencyService. On success the page is popped; on failure it stays open so the user
 * can try again.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using GalroNor.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroNor.Views.Fn.Contact
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class ContactFrPage : ContentPage
	{
	    public ContactFrPage ()
	    {
	        // Loads the XAML, which creates the named controls (name, emailAddress, country and so
	        // on) that the handlers read.
	        InitializeComponent ();
	    }

        private async void OnCancel_Clicked(object sender, EventArgs e)
        {
            // Pushes a new main page on top of this one instead of popping back, so the navigation
            // stack grows.
            await Navigation.PushAsync(new MainPageFr());

        }

        private async void OnConfirm_OnClicked(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(name.Text))
            {
                await DisplayAlert("Alerte", "Veuillez entrer votre nom!", "OK");
            }
            else if (string.IsNullOrWhiteSpace(emailAddress.Text))
            {
                await DisplayAlert("Alerte", "Veuillez entrer votre courriel!", "OK");
            }
            else if (string.IsNullOrWhiteSpace(country.Text) || string.IsNullOrWhiteSpace(province.Text) || string.IsNullOrWhiteSpace(city.Text))
            {
                await DisplayAlert("Alerte", "Pays, province and ville sont obligatoires!", "OK");
            }
            else if (!string.IsNullOrWhiteSpace(emailAddress.Text))
            {
                bool isMatch = Regex.IsMatch(emailAddress.Text, @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9_\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$", RegexOptions.IgnoreCase);
                if (!isMatch)
                {
                    await DisplayAlert("Alerte", "Veuillez entrer un courriel valide!", "OK");
                    return;
                }

                if (!string.IsNullOrWhiteSpace(name.Text) & isMatch &&
                    !string.IsNullOrWhiteSpace(country.Text) &&
                    !string.IsNullOrWhiteSpace(province.Text) &&
                    !string.IsNullOrWhiteSpace(city.Text))
                {
                    try
                    {

                        // A new builder per send keeps earlier text out of the body, which lists
                        // the location lines, a blank line, then the message; an empty region
                        // shows "Pas disponible".
                        App.stringBuilder = new StringBuilder();
                        App.stringBuilder.AppendLine("Pays: " + country.Text);
                        App.stringBuilder.AppendLine("Province/État: " + province.Text);
                        App.stringBuilder.AppendLine("Ville: " + city.Text);
                        App.stringBuilder.AppendLine("Région: " + (string.IsNullOrEmpty(region.Text) ? "Pas disponible" : region.Text));
                        App.stringBuilder.AppendLine();
                        App.stringBuilder.AppendLine("Message : ");
                        App.stringBuilder.AppendLine(message.Text);


                        // Any exception raised while resolving or calling the platform sender ends
                        // in the catch block's failure alert.
                        DependencyService.Get<ISendEmail>().ContactEmail(name.Text, Phone.Text, emailAddress.Text,
                            subject.Text, App.stringBuilder.ToString());


                        // The button is disabled only while the success alert is shown, after the
                        // send call has already returned.
                        btnsend.IsEnabled = false;
                        await DisplayAlert("Confirmation", "Le courriel a été envoyé avec succès", "OK");
                        btnsend.IsEnabled = true;
                        await Navigation.PopAsync();

                    }
                    catch (Exception)
                    {
                        await DisplayAlert("Alerte", "Courriel non envoyé!", "OK");
                        btnsend.IsEnabled = true;
                    }
                }




            }

        }


        private void OnFacebook_Clicked(object sender, EventArgs e)
        {
            // The three link handlers pass a fixed URI to the device, which opens it in the
            // matching external app.
            Device.OpenUri(new Uri("https://www.facebook.com/examplebuilder/"));

        }

        private void OnParagonEmail_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("mailto:contact@builder.example?subject="));

        }

        private void OnWebSite_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("http://www.builder.example"));
        }

    }
}
