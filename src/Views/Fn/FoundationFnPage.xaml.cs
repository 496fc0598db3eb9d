/*
 * Shows the question of group 3 with its PHCalc options in a list and records the user's choice.
 * LoadData fetches the group and the options, sorted by ID, and binds them to the page. Selecting
 * a row stores that option in pHCalc. Next saves the group and option as the answer with Id 3 in
 * App.ListReponse, then opens the living-space page. Cancel opens the main page and Back returns
 * to the previous one.
 */
using GalroNor.Models;
using System;
using System.Linq;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroNor.Views.Fn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FoundationFnPage : ContentPage
    {
        /// <summary>
        /// Filled by LoadData; OnNext_Clicked copies its name and question text into the saved
        /// answer.
        /// </summary>
        Groups group;
        /// <summary>
        /// Replaced on every list selection; its Montant becomes the saved answer's amount.
        /// </summary>
        PHCalc pHCalc;
        public List<PHCalc> listPhCalcs;
        
        public FoundationFnPage()
        {
            InitializeComponent();
            LoadData();
        }
        public async void LoadData()
        {
            group = await App.CalculatriceDatabase.GetGroupAsync(3);
            question.Text = group.GroupQuestionFr;
            listPhCalcs = App.CalculatriceDatabase.GetPHCalc(3);
            // Sorting by ID keeps the options in a fixed order, whatever order the database
            // returns them in.
            listPhCalcs = listPhCalcs.OrderBy(q => q.ID).ToList();
            listView.ItemsSource = listPhCalcs;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

        }
        async void OnNext_Clicked(object sender, EventArgs e)
        {
            // With no selection there is nothing to save, so the user is alerted and stays on this
            // page.
            if (listView.SelectedItem == null)
            {
                await DisplayAlert("Alert", "Choisissez une réponse", "OK");
                return;
            }
            var reponse = new Reponse {
                Id = 3,
                GroupQuestion = group.GroupNameFr,
                Question = group.GroupQuestionFr,
                AnswerSelected = pHCalc,
                Montant = pHCalc.Montant
            };

            // One answer per question: revisiting this page overwrites the stored entry instead of
            // adding a second one.
            if (App.ListReponse.Exists(r => r.Id == 3))
            {
                // Each lookup returns the same entry, since Exists found one with Id 3;
                // SingleOrDefault throws if two entries share that Id.
                App.ListReponse.SingleOrDefault(r => r.Id == 3).GroupQuestion = group.GroupNameFr;
                App.ListReponse.SingleOrDefault(r => r.Id == 3).Question = group.GroupQuestionFr;
                App.ListReponse.SingleOrDefault(r => r.Id == 3).AnswerSelected = pHCalc;
                App.ListReponse.SingleOrDefault(r => r.Id == 3).Montant = pHCalc.Montant;
            }
            else //if not exist
            {
                App.ListReponse.Add(reponse);
            }
            
            await Navigation.PushAsync(new LivingSpaceFrPage());
        }

        async void OnCancel_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new MainPageFr());
        }

        private void listView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            
            pHCalc = e.SelectedItem as PHCalc;
        }

        async void OnBack_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
