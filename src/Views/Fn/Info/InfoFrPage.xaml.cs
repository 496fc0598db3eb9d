/*
 * Code-behind for an info page whose cancel button navigates to a new main page and whose link
 * button opens an external web page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace GalroNor.Views.Fn.Info
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InfoFrPage : ContentPage
    {
        public InfoFrPage()
        {
            InitializeComponent();
        }

        async void OnCancel_Clicked(object sender, EventArgs e)
        {
            // Pushes a new instance rather than popping, so this page remains on the navigation
            // stack beneath it.
            await Navigation.PushAsync(new MainPageFr());
        }

        void OnLink_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("http://www.constructeur.example/politique-confidentialite.php"));
        }
    }
}
