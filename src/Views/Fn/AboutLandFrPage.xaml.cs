/*
 * Shows the answer choices for question group 7 in French, records the chosen one in the shared
 * App.ListReponse under Id 7, then goes on to the notes page. The constructor starts LoadData,
 * which fills the labels and list from App.CalculatriceDatabase. listView_ItemSelected stores the
 * tapped row in pHCalc, which OnNext_Clicked reads.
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
    public partial class AboutLandFrPage : ContentPage
    {
        public List<PHCalc> listPhCalcs;
        Groups group;
        PHCalc pHCalc = null;

        public AboutLandFrPage()
        {
            InitializeComponent();
            LoadData();
        }

        /// <summary>
        /// The group is fetched asynchronously while the choices come from a synchronous call, and
        /// the choices are ordered by ascending ID.
        /// </summary>
        public async void LoadData()
        {
            notesSeptic.Text = "* La plupart des lots ruraux ne disposent pas des services d'eau et d'égouts municipaux et nécessitent un puits et une fosse septique.";

            group = await App.CalculatriceDatabase.GetGroupAsync(7);
            lblseptic.Text = group.GroupQuestionFr;

            listPhCalcs = App.CalculatriceDatabase.GetPHCalc(7);
            listPhCalcs = listPhCalcs.OrderBy(q => q.ID).ToList();
            listView.ItemsSource = listPhCalcs;

        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

        }


        async void OnNext_Clicked(object sender, EventArgs e)
        {
            // The Next button does nothing until a row is selected.
            if (listView.SelectedItem == null)
            {
                await DisplayAlert("Alert", "Choisissez une réponse", "OK");
                return;
            }
            Reponse reponse = new Reponse
            {
                Id = 7,
                GroupQuestion = group.GroupNameFr,
                Question = group.GroupQuestionFr,
                AnswerSelected = pHCalc,
                Montant = pHCalc.Montant,
            };
            // An existing Id 7 entry is updated in place, so the list keeps one answer per group.
            // The new reponse object is added only when no such entry exists.
            if (App.ListReponse.Exists(r => r.Id == 7))
            {
                App.ListReponse.SingleOrDefault(r => r.Id == 7).GroupQuestion = group.GroupNameFr;
                App.ListReponse.SingleOrDefault(r => r.Id == 7).Question = group.GroupQuestionFr;
                App.ListReponse.SingleOrDefault(r => r.Id == 7).AnswerSelected = pHCalc;
                App.ListReponse.SingleOrDefault(r => r.Id == 7).Montant = pHCalc.Montant;
            }
            else
            {
                App.ListReponse.Add(reponse);
            }

            await Navigation.PushAsync(new NotesFrPage());
        }

        private async void OnCancel_Clicked(object sender, EventArgs e)
        {
            // Cancel pushes MainPageFr onto the navigation stack instead of popping back to it.
            await Navigation.PushAsync(new MainPageFr());
        }

        async void OnBack_Clicked(object sender, EventArgs e)
        {

            await Navigation.PopAsync();

        }
        void listView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // The as-cast yields null when the selection is cleared.
            pHCalc = e.SelectedItem as PHCalc;
        }

    }

}
