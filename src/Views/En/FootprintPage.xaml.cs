/*
 * Loads the English question and answer options for group 2, stores the chosen option in the
 * shared App.ListReponse under Id 2, and goes on to FoundationPage. The constructor starts
 * LoadData without awaiting it, so the question and list fill in after the page is built.
 * listView_ItemSelected keeps the current choice in pHCalc, and OnNext_Clicked reads it.
 */
namespace GalroNor.Views.En {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GalroNor.Models;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FootprintPage : ContentPage {
        /// <summary>
        /// Set by LoadData; OnNext_Clicked reads its English name and question.
        /// </summary>
        private Groups group;
        
        /// <summary>
        /// Null until an item is selected.
        /// </summary>
        private PHCalc pHCalc;
        
        public List<PHCalc> listPhCalcs;

        public FootprintPage() {
            this.InitializeComponent();
            LoadData();
        }
        
        /// <summary>
        /// Because this is async void, the constructor cannot wait for it or see its exceptions.
        /// </summary>
        public async void LoadData()
        {
            group = await App.CalculatriceDatabase.GetGroupAsync(2);

            question.Text = group.GroupQuestionEn;

            listPhCalcs = App.CalculatriceDatabase.GetPHCalc(2);
            
            // Sorting by ID fixes the order in which the options are shown.
            listPhCalcs = listPhCalcs.OrderBy(q => q.ID).ToList();

            listView.ItemsSource = listPhCalcs;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
        
        private async void OnNext_Clicked(object sender, EventArgs e)
        {
            // Without this check, reading pHCalc.Montant below would fail on a null pHCalc.
            if (listView.SelectedItem == null)
            {
                await DisplayAlert("Alert", "Please choose an answer","OK");
                return;
            }

            Reponse newReponse = new Reponse
            {
                Id = 2,
                GroupQuestion = group.GroupNameEn,
                Question = group.GroupQuestionEn,
                AnswerSelected = pHCalc,
                Montant = pHCalc.Montant
            };

            // Updating the existing entry keeps one answer for Id 2 when the user comes back and
            // answers again.
            if (App.ListReponse.Exists(r => r.Id == 2))
            { 
                //Update data
                App.ListReponse.SingleOrDefault(r => r.Id == 2).GroupQuestion = group.GroupNameEn;
                App.ListReponse.SingleOrDefault(r => r.Id == 2).Question = group.GroupQuestionEn;
                App.ListReponse.SingleOrDefault(r => r.Id == 2).AnswerSelected = pHCalc;
                App.ListReponse.SingleOrDefault(r => r.Id == 2).Montant = pHCalc.Montant;
            }
            else
            {
                //Insert data
                App.ListReponse.Add(newReponse);
            }

            await this.Navigation.PushAsync(new FoundationPage());
        }

        private async void OnCancel_Clicked(object sender, EventArgs e)
        {
            await this.Navigation.PushAsync(new MainPage());
        }

        private void listView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // The as cast gives null when the selection is cleared or the item is not a PHCalc.
            pHCalc = e.SelectedItem as PHCalc;
        }
        private async void OnBack_Clicked(object sender, EventArgs e)
        {
            await this.Navigation.PopAsync();
        }
    }
}
