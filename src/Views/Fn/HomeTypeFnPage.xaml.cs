/*
 * Shows the question of database group 1 and its answer options, and stores the user's pick in the
 * app-wide answer list under Id 1 before moving to the next page. The constructor starts loading
 * the label and list, the selection handler keeps the chosen item in a field, and the Next handler
 * reads that field.
 */
using GalroNor.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroNor.Views.Fn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeTypeFnPage : ContentPage
    {
        Groups group;
        /// <summary>
        /// Set only by listView_ItemSelected, so it stays null until the user picks an item.
        /// </summary>
        PHCalc pHCalc;
        public List<PHCalc> listPhCalcs;
        public HomeTypeFnPage()
        {
            InitializeComponent();

            LoadData();
        }

        /// <summary>
        /// The constructor calls this without awaiting it, so the page appears before the question
        /// and options are filled in.
        /// </summary>
        public async void LoadData()
        {
            group = await App.CalculatriceDatabase.GetGroupAsync(1);
            question.Text = group.GroupQuestionFr;

            listPhCalcs = App.CalculatriceDatabase.GetPHCalc(1);

            // Orders options by ID, so rows with IDs 3, 1, 2 are listed as 1, 2, 3.
            listPhCalcs = listPhCalcs.OrderBy(q => q.ID).ToList();

            listView.ItemsSource = listPhCalcs;

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        async void OnNext_Clicked(System.Object sender, System.EventArgs e)
        {
            // Stops the user from going on without choosing an answer.
            if (listView.SelectedItem == null)
            {
                await DisplayAlert("Alerte", "Choisissez une réponse", "OK");
                return;
            }

            var reponse = new Reponse
            {
                Id = 1,
                GroupQuestion = group.GroupNameFr,
                Question = group.GroupQuestionFr,
                AnswerSelected = pHCalc,
                Montant = pHCalc.Montant,
            };

            // Only one answer with Id 1 is kept; a repeat visit overwrites it instead of adding a
            // duplicate.
            if (App.ListReponse.Exists(r => r.Id == 1))
            {
                App.ListReponse.SingleOrDefault(r => r.Id == 1).GroupQuestion = group.GroupNameFr;
                App.ListReponse.SingleOrDefault(r => r.Id == 1).Question = group.GroupQuestionFr;
                App.ListReponse.SingleOrDefault(r => r.Id == 1).AnswerSelected = pHCalc;
                App.ListReponse.SingleOrDefault(r => r.Id == 1).Montant = pHCalc.Montant;
            }


            else
            {

                App.ListReponse.Add(reponse);
            }
            // Pushes rather than replaces, so Back on the next page returns here.
            await Navigation.PushAsync(new FootprintFrPage());
        }
        async void OnCancel_Clicked(System.Object sender, System.EventArgs e)
        {
            // Pushes the main page on top of the stack instead of popping back to it.
            await Navigation.PushAsync(new MainPageFr());
        }
        private void listView_ItemSelected(System.Object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
        {
            pHCalc = e.SelectedItem as PHCalc;
        }
        async void OnBack_Clicked(System.Object sender, System.EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
