/*
 * Shows the first question of a questionnaire, lets the user pick one answer and records it in the
 * app-wide answer list before opening the footprint page. Group 1's English question and its
 * answer options come from the app database. The chosen option is kept in a field that the list's
 * selection handler sets and the Next handler reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalroNor.Models;

namespace GalroNor.Views.En
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HomeTypePage : ContentPage
	{
        Groups group;
        /// <summary>
        /// Holds the most recently selected option. It is set only by listView_ItemSelected.
        /// </summary>
        PHCalc pHCalc;
        public List<PHCalc> listPhCalcs;
        
        public HomeTypePage ()
		{
			InitializeComponent ();
            // LoadData is not awaited, so the page can appear before the question and options are
            // filled in.
            LoadData();
        }

        public async void LoadData()
        {
            group = await App.CalculatriceDatabase.GetGroupAsync(1);
            question.Text = group.GroupQuestionEn;
            listPhCalcs = App.CalculatriceDatabase.GetPHCalc(1);
            // Sorting by ID shows the options in their stored order, whatever order the database
            // returns them in.
            listPhCalcs = listPhCalcs.OrderBy(q => q.ID).ToList();
            listView.ItemsSource = listPhCalcs;
        }

        async void OnNext_Clicked(object sender, EventArgs e)
        {
            if (listView.SelectedItem == null)
            {
                await DisplayAlert("Alert", "Please choose an answer", "OK");
                return;
            }
            Reponse reponse = new Reponse
            {
                Id = 1,
                GroupQuestion = group.GroupNameEn,
                Question = group.GroupQuestionEn,
                AnswerSelected = pHCalc,
                Montant = pHCalc.Montant
            };
            // Id 1 marks this step's answer in the shared list; reusing the entry keeps one answer
            // per step when the user comes back.
            if(App.ListReponse.Exists(r => r.Id == 1))
            {
                // SingleOrDefault throws if more than one entry has Id 1, so this relies on the
                // add branch creating at most one.
                App.ListReponse.SingleOrDefault(r => r.Id == 1).GroupQuestion = group.GroupNameEn;
                App.ListReponse.SingleOrDefault(r => r.Id == 1).Question = group.GroupQuestionEn;
                App.ListReponse.SingleOrDefault(r => r.Id == 1).AnswerSelected = pHCalc;
                App.ListReponse.SingleOrDefault(r => r.Id == 1).Montant = pHCalc.Montant;
            }
            else
            {
                App.ListReponse.Add(reponse);
            }
            await Navigation.PushAsync(new FootprintPage());
        }
        async void OnCancel_Clicked(object sender, EventArgs e)
        {           
            // Cancel pushes a new MainPage onto the stack rather than popping back to an earlier
            // one.
            await Navigation.PushAsync(new MainPage());
        }
        void listView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // The as cast yields null when the selection is cleared.
            pHCalc = e.SelectedItem as PHCalc;
        }

        async void OnBack_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
