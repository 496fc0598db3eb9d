/*
 * Asks for the living area in the app-wide unit, stores it in App.Area and opens the garage page.
 * The constructor starts LoadData without awaiting it, so the labels fill in once the group record
 * arrives.
 */
using System;
using GalroNor.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroNor.Views.En
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LivingSpacePage : ContentPage
    {
        Groups group;
        public LivingSpacePage()
        {
            InitializeComponent();
            LoadData();
        }

        
        public async void LoadData()
        {
            // Any value other than "Meter" takes the square-footage branch. Group 9 holds the
            // metric question and group 8 the imperial one.
            if (App.Unites == "Meter")
            {
                this.Title = "Square meters";
                group = await App.CalculatriceDatabase.GetGroupAsync(9);
                lblspace.Text = group.GroupQuestionEn;
                lblUnit.Text = "square meters";
            }
            else
            {
                this.Title = "Square footage";
                group = await App.CalculatriceDatabase.GetGroupAsync(8);
                lblspace.Text = group.GroupQuestionEn;
                lblUnit.Text = "ft²";
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

        }



        async void OnResult_Clicked(object sender, EventArgs e)
        {
            try
            {
                // A blank entry becomes 1000, so App.Area is 1000 in the chosen unit.
                entrySpace.Text = string.IsNullOrWhiteSpace(entrySpace.Text) ? "1000" : entrySpace.Text;

                App.Area = Convert.ToDouble(entrySpace.Text);
                await Navigation.PushAsync(new GaragePage());
            }
            catch (Exception)
            {
                await DisplayAlert("Alert", "Please enter a vaild number", "OK");
            }
        }

        async void OnCancel_Clicked(object sender, EventArgs e)
        {
            // Pushes a new MainPage instead of popping, so this page stays on the stack.
            await Navigation.PushAsync(new MainPage());
        }

        async void OnBack_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
