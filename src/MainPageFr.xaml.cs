/*
 * French counterpart of the home page. It hides the navigation bar and pushes pages on taps, using
 * French contact and info pages. It has no size-change handler in this class.
 */
using System;
using GalroNor.Views;
using GalroNor.Views.Fn;
using GalroNor.Views.Fn.Contact;
using GalroNor.Views.Fn.Info;
using GalroNor.Views.Fn.ServicesFr;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalroNor.Views.En;

namespace GalroNor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPageFr : ContentPage
    {
        //Language Constructor
        public MainPageFr()
        {
            InitializeComponent(); //new source
            NavigationPage.SetHasNavigationBar(this, false);
        }

        //CalcTapped Button Anglais
        async void OnCalcTapped(object sender, EventArgs e)
        {
            // The calculator choice still follows App.Language rather than this page, so with
            // Language "En" the English calculator opens from here.
            if (App.Language == "En")
            {
                await Navigation.PushAsync(new HomeTypePage());
            }
            else if (App.Language == "Fr")
            {
                await Navigation.PushAsync(new HomeTypeFnPage());
            }
        }



        async void OnSettings_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new SelectionPage());
        }


        async void OnContactTapped(object sender, EventArgs e)
        {
            // Contact and info open the French pages, unlike the English home page.
            await Navigation.PushAsync(new ContactFrPage());
        }

        async void OnInfoTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new InfoFrPage());
        }

        async void OnServicesTapped(object sender, EventArgs e)
        {
            // The French ServicesPage, of GalroNor.Views.Fn.ServicesFr.
            await Navigation.PushAsync(new ServicesPage());
        }
    }
}
