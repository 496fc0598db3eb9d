/*
 * Shows the French question of group 2 with its answer choices and stores the chosen answer in the
 * shared App.ListReponse under Id 2. LoadData fills the question text and the list from the
 * database, and OnAppearing reselects an answer saved earlier. The selection handler keeps
 * solviLor in step with the list, and Next reads solviLor to create or update the entry before
 * opening the next page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalroNor.Models;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace GalroNor.Views.Fn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FootprintFrPage : ContentPage
    {

        Groups group;
        PHCalc solviLor;
        Reponse rep;
        public List<PHCalc> listPhCalcs;

        public FootprintFrPage()
        {
            InitializeComponent();
            LoadData();
           
        }
         public async void LoadData()        
        {
             // Group 2 and response Id 2 are the same key throughout, so this page always reads
             // and writes one slot.
             group = await App.CalculatriceDatabase.GetGroupAsync(2);
            question.Text = group.GroupQuestionFr;
            listPhCalcs = App.CalculatriceDatabase.GetPHCalc(2);
            // Sorting by ID gives the choices a fixed display order regardless of how the database
            // returns them.
            listPhCalcs = listPhCalcs.OrderBy(q => q.ID).ToList();             
            listView.ItemsSource = listPhCalcs;

        }


        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (App.ListReponse.Exists(r => r.Id == 2))
            {
                rep = App.ListReponse.FirstOrDefault(r => r.Id == 2);

                // Setting the selection raises ItemSelected, which refills solviLor, so a restored
                // answer can be saved again with Next without tapping it anew.
                listView.SelectedItem = rep.AnswerSelected;
            }
        }


        async void OnNext_Clicked(object sender, EventArgs e)
        {
            if (listView.SelectedItem == null)
            {
                await DisplayAlert("Alert", "Choisissez une réponse", "OK");
                return;

            }
            // This new entry is added only when no entry with Id 2 exists yet.
            Reponse rep = new Reponse {

                Id = 2,
                GroupQuestion = group.GroupNameFr,
                Question = group.GroupQuestionFr,
                AnswerSelected = solviLor,
                Montant = solviLor.Montant

            };
            // Updating the existing entry instead of adding keeps a single response for Id 2 when
            // the user comes back and answers again.
            if (App.ListReponse.Exists(r => r.Id == 2))
            {

                App.ListReponse.SingleOrDefault(r => r.Id == 2).GroupQuestion = group.GroupNameFr;
                App.ListReponse.SingleOrDefault(r => r.Id == 2).Question = group.GroupQuestionFr;
                App.ListReponse.SingleOrDefault(r => r.Id == 2).AnswerSelected = solviLor;
                App.ListReponse.SingleOrDefault(r => r.Id == 2).Montant = solviLor.Montant;

            }
            else
            {
                App.ListReponse.Add(rep);
            }


            await Navigation.PushAsync(new FoundationFnPage());
        }

        async void OnCancel_Clicked(object sender, EventArgs e)
        {          

            await Navigation.PushAsync(new MainPageFr());
        }

        void listView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // This also runs when OnAppearing sets the selection in code.
            solviLor = e.SelectedItem as PHCalc;
        }

        async void OnBack_Clicked(object sender, System.EventArgs e)
        {
            // Returns to the previous page without saving the current selection.
            await Navigation.PopAsync();
        }
    }
}
