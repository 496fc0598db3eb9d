/*
 * Shows the garage question (group 4) with its options from the calculator database and records
 * the user's choice in the shared App.ListReponse before moving on to the finishes page. The
 * constructor calls LoadData to fill the question text and the list. Selecting a row stores the
 * item in pHCalc, and OnNext_Clicked reads that field. If no row is selected, a built-in "No
 * garage" option with an amount of 0 is recorded instead.
 */
using GalroNor.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroNor.Views.En
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GaragePage : ContentPage
    {
        Groups group;
        PHCalc pHCalc;
        public List<PHCalc> listPhCalcs;

        public GaragePage()
        {
            InitializeComponent();
            // LoadData is async void and is not awaited, so the page can appear before the list is
            // filled, and group stays null until GetGroupAsync returns.
            LoadData();
        }

        public async void LoadData()
        {
            group = await App.CalculatriceDatabase.GetGroupAsync(4);
            question.Text = group.GroupQuestionEn;
            listPhCalcs = App.CalculatriceDatabase.GetPHCalc(4);
            // Sorting by ID puts the options in stored order, so IDs 7, 5, 6 are shown as 5, 6, 7.
            listPhCalcs = listPhCalcs.OrderBy(q => q.ID).ToList();
            listView.ItemsSource = listPhCalcs;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        async void OnNext_Clicked(object sender, EventArgs e)
        {
            PHCalc phCalc = new PHCalc
            {
                ID = 9,
                GroupID = 4,
                OptionEn = "No garage",
                OptionFr = "Aucun garage",
                Montant = 0
            };
            Reponse reponse;
            // The fallback option is used only when no row is chosen; otherwise the item saved by
            // listView_ItemSelected is recorded.
            if (listView.SelectedItem == null)
            {
                reponse = new Reponse { Id = 4, GroupQuestion = group.GroupNameEn, Question = group.GroupQuestionEn, AnswerSelected = phCalc, Montant = phCalc.Montant };
            }
            else
            {
                reponse = new Reponse { Id = 4, GroupQuestion = group.GroupNameEn, Question = group.GroupQuestionEn, AnswerSelected = pHCalc, Montant = pHCalc.Montant };
            }
            // An existing entry is updated in place, so coming back never adds a second answer.
            if (App.ListReponse.Exists(r => r.Id == 4))
            {
                App.ListReponse.SingleOrDefault(r => r.Id == 4).GroupQuestion = group.GroupNameEn;
                App.ListReponse.SingleOrDefault(r => r.Id == 4).Question = group.GroupQuestionEn;
                App.ListReponse.SingleOrDefault(r => r.Id == 4).AnswerSelected = (listView.SelectedItem == null) ? phCalc : pHCalc;
                App.ListReponse.SingleOrDefault(r => r.Id == 4).Montant = reponse.Montant;
            }
            else
            {
                App.ListReponse.Add(reponse);
            }
            await Navigation.PushAsync(new FinishesandOptionsPage());
        }

        async void OnCancel_Clicked(object sender, EventArgs e)
        {
            // Cancel pushes a new MainPage on top of the stack instead of popping back, and it
            // leaves App.ListReponse unchanged.
            await Navigation.PushAsync(new MainPage());
        }

        void listView_ItemSelected(System.Object sender, SelectedItemChangedEventArgs e)
        {
            // The cast gives null if the item is not a PHCalc.
            pHCalc = e.SelectedItem as PHCalc;
        }

        async void OnBack_Clicked(System.Object sender, System.EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
