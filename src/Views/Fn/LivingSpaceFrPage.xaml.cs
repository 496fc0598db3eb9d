/*
 * Asks for the living area in square meters or square feet, following App.Unites, and loads the
 * question text from database group 9 for meters or group 8 for feet. Result stores the parsed
 * area in App.Area and pushes GarageFrPage.
 */
using GalroNor.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroNor.Views.Fn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LivingSpaceFrPage : ContentPage
    {
        Groups group;

        public LivingSpaceFrPage()
        {
            InitializeComponent();
            Title = App.Unites == "Meter" ? "Mètres carrés" : "Pieds carrés";
            // LoadData is async void and not awaited, so the constructor returns before the labels
            // are filled.
            LoadData();
        }

        public async void LoadData()
        {
            if (App.Unites == "Meter")
            {
                group = await App.CalculatriceDatabase.GetGroupAsync(9);
                lblspace.Text = group.GroupQuestionFr;
                lblUnit.Text = "m²";
            }

            else
            {
                group = await App.CalculatriceDatabase.GetGroupAsync(8);
                lblspace.Text = group.GroupQuestionFr;
                lblUnit.Text = "p²";
            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

        }

        private async void OnResult_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Blank input defaults to 1000 and is written back so the entry shows it.
                entrySpace.Text = string.IsNullOrWhiteSpace(entrySpace.Text) ? "1000" : entrySpace.Text;
                App.Area = Convert.ToDouble(entrySpace.Text);
                await Navigation.PushAsync(new GarageFrPage());
            }
            catch (Exception)
            {
                await DisplayAlert("Alert", "Veuillez  entrez un nombre valide", "OK");
            }
        }

        private async void OnCancel_Clicked(object sender, EventArgs e)
        {
            // Cancel pushes a new main page instead of popping, so the navigation stack keeps
            // growing.
            await Navigation.PushAsync(new MainPageFr());
        }
        private async void OnBack_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
