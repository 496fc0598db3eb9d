using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroNor.Views.En.Services
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServicesPage : ContentPage
    {
        public ServicesPage()
        {
            InitializeComponent();
        } // public ServicesPage()

        /// <summary>
        /// Handler names here must match the Clicked and Tapped attributes in ServicesPage.xaml, or
        /// the markup fails to load.
        /// </summary>
        async void OnCancel_Clicked(object sender, EventArgs e)
        {
            // This pushes a fresh MainPage rather than popping, so each tap adds another page to
            // the navigation stack.
            await Navigation.PushAsync(new MainPage());
        } // async void OnCancel_Clicked(object sender, EventArgs e)

        void OnPlan_Clicked(object sender, EventArgs e)
        {
            // OpenUri hands the address to the platform's browser and returns at once; the app
            // keeps running behind it.
            Device.OpenUri(new Uri("http://www.homebuilder.example/choose-your-plan.php"));
        } // void OnPlan_Clicked(object sender, EventArgs e)

        void OnDetails_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("http://www.homebuilder.example/custom-home-construction-packages.php"));
        } // void OnDetails_Clicked(object sender, EventArgs e)

        async void OnConstructionPlan_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("http://www.homebuilder.example/construction-project-management.php"));
        } // async void OnConstructionPlan_Clicked(object sender, EventArgs e)
    } // public partial class ServicesPage : ContentPage
} // namespace GalroNor.Views.En.Services
