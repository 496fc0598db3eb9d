/*
 * Checks a contact form and mails the contact details, followed by the estimate held in
 * App.stringBuilder, through the platform ISendEmail service that DependencyService resolves.
 * Confirm runs its checks in this order: name, email present, country/province/city, then email
 * format. It shows one alert and stops at the first check that fails. A successful send pops the
 * page, and a failed one leaves the form as entered. Cancel pushes a new MainPage rather than
 * popping.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using GalroNor.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroNor.Views.En
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class ConfirmPrice : ContentPage
	{
		public ConfirmPrice ()
		{
			InitializeComponent ();
		}

		/// <summary>
		/// Pushing puts MainPage on top of the stack, so this page stays beneath it.
		/// </summary>
		async void OnCancel_Clicked(object sender, EventArgs e)
		{
			await Navigation.PushAsync(new MainPage());
		}
		async void OnConfirm_OnClicked(object sender, EventArgs e)
		{
            if (string.IsNullOrWhiteSpace (name.Text)) {
                await DisplayAlert ("Alert", "Please enter your name!", "OK");
            } else if (string.IsNullOrWhiteSpace (emailAddress.Text)) {
                await DisplayAlert ("Alert", "Please enter a valid email!", "OK");
            } else if (string.IsNullOrWhiteSpace (country.Text) || string.IsNullOrWhiteSpace (province.Text) || string.IsNullOrWhiteSpace (city.Text)) {
                await DisplayAlert ("Alert", "Country, province and city are mandatory!", "OK");
            } else if (!string.IsNullOrWhiteSpace (emailAddress.Text)) {
                // The local part allows letters, digits, underscore, hyphen and dot. The domain is
                // either dotted labels or a bracketed numeric form, ending in 2–4 letters or 1–3
                // digits.
                const string pattern = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9_\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
                const RegexOptions options = RegexOptions.ECMAScript;
                bool isMatch = Regex.IsMatch (emailAddress.Text, pattern, options);

                if (!isMatch) {
                    await DisplayAlert ("Alert", "Please enter a valid email!", "OK");
                } else {
                    if (!string.IsNullOrWhiteSpace (name.Text) & isMatch && !string.IsNullOrWhiteSpace (country.Text) && !string.IsNullOrWhiteSpace (province.Text) && !string.IsNullOrWhiteSpace (city.Text)) {

                        // The contact block goes first and the stored estimate after it. The
                        // message is built apart, so App.stringBuilder keeps the estimate alone
                        // and pressing Send again, or coming back, builds the same message.
                        var mailBody = new StringBuilder ();
                        mailBody.AppendLine ();
                        mailBody.AppendLine ("Telephone number: " + Phone.Text);
                        mailBody.AppendLine ("Country: " + country.Text);
                        mailBody.AppendLine ("Province/State: " + province.Text);
                        mailBody.AppendLine ("City: " + city.Text);
                        // Region is optional; a null or empty entry is written as "Not available".
                        mailBody.AppendLine ("Région: " + (string.IsNullOrEmpty (region.Text) ? "Not available" : region.Text));
                        mailBody.AppendLine ();
                        mailBody.AppendLine ("Message : ");
                        // If the message box is left untouched its Text may be null, and
                        // AppendLine then writes only a line break.
                        mailBody.AppendLine (message.Text);
                        mailBody.AppendLine ();
                        mailBody.AppendLine (App.stringBuilder.ToString ());

                        try {
                            // Disabling the button stops a second tap from starting another send
                            // while this one runs. Both the success and failure paths turn it back
                            // on.
                            btnsend.IsEnabled = false;
                            // The call is not awaited, so any exception it throws synchronously
                            // reaches the catch below. The page then stays open with the inputs
                            // kept.
                            DependencyService.Get<ISendEmail> ().ConfirmPrice (name.Text, emailAddress.Text, mailBody.ToString ());
                            await DisplayAlert ("Confirmation", "Email was sent successfully", "OK");
                            btnsend.IsEnabled = true;
                            // The page is popped only after the user dismisses the confirmation
                            // alert.
                            await Navigation.PopAsync ();
                        } catch (Exception) {
                            await DisplayAlert ("Alert", "Email not sent", "OK");
                            btnsend.IsEnabled = true;
                            return;
                        }
                    }

                }
            } 
		}
	}
}
