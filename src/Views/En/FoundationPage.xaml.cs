/*
 * Shows the question of group 3 from the app database and lists its answers sorted by ID. The
 * tapped answer is kept in a field. Next stores it as the response with Id 3 in the shared
 * App.ListReponse, updating an existing entry instead of adding a second one, then opens
 * LivingSpacePage.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using System.Linq;
using GalroNor.Models;

namespace GalroNor.Views.En
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FoundationPage : ContentPage
    {
        GalroNor.Models.Groups group;
        PHCalc pHCalc;

        public List<PHCalc> listPhCalcs;

        public FoundationPage()
        {
            InitializeComponent();

            LoadData();
        }

        /// <summary>
        /// The group is awaited, but the answer list is fetched synchronously and then put in
        /// ascending ID order.
        /// </summary>
        public async void LoadData()
        {
           
            group = await App.CalculatriceDatabase.GetGroupAsync(3);
            question.Text = group.GroupQuestionEn;

            listPhCalcs = App.CalculatriceDatabase.GetPHCalc(3);

            listPhCalcs = listPhCalcs.OrderBy(q => q.ID).ToList();


            listView.ItemsSource = listPhCalcs;
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
        private async void OnNext_Clicked(object sender, EventArgs e)
        {
            // The test uses the list's own selection, while the pHCalc field read below is set by
            // listView_ItemSelected.
            if (listView.SelectedItem == null)
            {
                await DisplayAlert("Alert", "Please choose an answer", "OK");
                return;
            }

            Reponse reponse = new Reponse()
            {
                Id = 3,
                GroupQuestion = group.GroupNameEn,
                Question=group.GroupQuestionEn,
                AnswerSelected = pHCalc,
                Montant=pHCalc.Montant
            };

            // Updating in place keeps one response per group when the user comes back and picks
            // again.
            if (App.ListReponse.Exists(r => r.Id == 3))
            {


                App.ListReponse.SingleOrDefault(r => r.Id == 3).GroupQuestion = group.GroupNameEn;
                App.ListReponse.SingleOrDefault(r => r.Id == 3).Question = group.GroupQuestionEn;
                App.ListReponse.SingleOrDefault(r => r.Id == 3).AnswerSelected = pHCalc;
                App.ListReponse.SingleOrDefault(r => r.Id == 3).Montant = pHCalc.Montant;
            }
            else
            {
                App.ListReponse.Add(reponse);
            }

            await Navigation.PushAsync(new LivingSpacePage());


        }

        private async void OnCancel_Clicked(object sender, EventArgs e)
        {
            // Cancel pushes a new MainPage rather than popping, so earlier pages stay on the
            // stack.
            await Navigation.PushAsync(new MainPage());
        }

        private void listView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

               // The as cast gives null when the selection is cleared.
               pHCalc = e.SelectedItem as PHCalc;
        }


        private async void OnBack_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
