/*
 * Code-behind for an info page: its cancel handler navigates to a new main page, and its link
 * handler opens a privacy policy web page outside the app.
 */
using System;
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroNor.Views.En.Info
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class InfoPage : ContentPage
	{
		public InfoPage ()
		{
			InitializeComponent ();
		}

        async void OnCancel_Clicked(object sender, EventArgs e)
        {
            // This pushes a new page instead of popping, so this page stays on the navigation
            // stack beneath it.
            await Navigation.PushAsync(new MainPage());
        }

        void OnLink_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("http://www.samplebuilders.example/privacy-policy.php"));
        }
    }
}
