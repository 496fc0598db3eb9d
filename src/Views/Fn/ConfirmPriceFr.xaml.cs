/*
 * Collects a user's name, email, phone, location and message on a French page and sends them
 * through the ISendEmail service got from DependencyService, along with the estimate text in
 * App.stringBuilder. The confirm handler checks the required fields one at a time and stops at the
 * first alert. It then checks the email's form, builds the mail body and sends it with the send
 * button disabled. Success returns to the previous page, and failure leaves the user here to
 * retry.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using GalroNor.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroNor.Views.Fn {
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmPriceFr : ContentPage {
        
        public ConfirmPriceFr() {
            this.InitializeComponent();
        }
        
        private async void OnCancel_Clicked(object sender, EventArgs e) 
        {
            // Pushes a new MainPageFr on top rather than popping, so this page stays on the
            // navigation stack beneath it.
            await Navigation.PushAsync(new MainPageFr());
        }
        
        private async void OnConfirm_OnClicked(object sender, EventArgs e) 
        {
            if (string.IsNullOrWhiteSpace(name.Text))
            {

                await DisplayAlert("Alerte", "Veuillez entrer votre nom!", "OK");                 
                return;
            }
            if (string.IsNullOrWhiteSpace(emailAddress.Text))
            {

                await DisplayAlert("Alerte", "Veuillez entrer votre courriel!", "OK");
                return;
            }
            if (string.IsNullOrWhiteSpace(country.Text) || string.IsNullOrWhiteSpace(province.Text) || string.IsNullOrWhiteSpace(city.Text))
            {

                await DisplayAlert("Alerte", "Pays, province and ville sont obligatoires!", "OK");
                return;
            }
            if (!string.IsNullOrWhiteSpace(emailAddress.Text))
            {
                bool isMatch = Regex.IsMatch(emailAddress.Text, @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9_\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$", RegexOptions.CultureInvariant);
                if (!isMatch)
                {
                    await DisplayAlert("Alerte", "Veuillez entrer un courriel valide!", "OK");
                    return;
                }
                if (!string.IsNullOrWhiteSpace(name.Text) & isMatch && !string.IsNullOrWhiteSpace(country.Text) && !string.IsNullOrWhiteSpace(province.Text) && !string.IsNullOrWhiteSpace(city.Text))
                {
                    // Built apart, so App.stringBuilder keeps the estimate alone for the next send.
                    var mailBody = new StringBuilder();
                    mailBody.AppendLine();
                    mailBody.AppendLine("Numéro du téléphone: " + Phone.Text);
                    mailBody.AppendLine("Pays: " + country.Text);
                    mailBody.AppendLine("Province/État: " + province.Text);
                    mailBody.AppendLine("Ville: " + city.Text);
                    // An empty region prints a fixed French fallback. A null phone adds only its
                    // label, and a null message adds only an empty line.
                    mailBody.AppendLine("Région: " + (String.IsNullOrEmpty(region.Text) ? "Pas disponsible" : region.Text));
                    mailBody.AppendLine();
                    mailBody.AppendLine("Message : ");
                    mailBody.AppendLine(message.Text);
                    mailBody.AppendLine();
                    mailBody.AppendLine(App.stringBuilder.ToString());
                    try
                    {
                        var indicator = new ActivityIndicator
                        {
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                            Color = Color.Black,
                            IsVisible = false
                        };
                        indicator.IsRunning = true;
                        indicator.IsVisible = true;
                        // Disabling the button stops a second tap from sending a duplicate mail
                        // while the send and its alert are under way.
                        btnsend.IsEnabled = false;

                        // ConfirmPrice is not awaited, so only an exception it throws before
                        // returning reaches the catch below and shows the failure alert.
                        DependencyService.Get<ISendEmail>().ConfirmPrice(name.Text, emailAddress.Text, mailBody.ToString());
                        await DisplayAlert("Confirmation", "Le courriel a été envoyé avec succès", "OK");

                        indicator.IsRunning = false;
                        indicator.IsVisible = false;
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
    }
}
