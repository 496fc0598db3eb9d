/*
 * A Xamarin.Forms page with two button handlers, each pushing a newly built page: cancel opens the
 * main page, the other opens the results page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroNor.Views.Fn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotesFrPage : ContentPage
    {
        public NotesFrPage()
        {
            InitializeComponent();

        }

        private async void OnCancel_Clicked(object sender, System.EventArgs e)
        {
            // Pushes rather than pops, so each cancel adds another main page to the navigation
            // stack.
            await this.Navigation.PushAsync(new MainPageFr());
        }

        private async void Rsults_OnClicked(object sender, EventArgs e)
        {
            await this.Navigation.PushAsync(new ResultFrPage());
        }


    }
}
