/*
 * Runs one questionnaire step. LoadData shows the group 5 question with its answers, ordered by
 * ID, in listView, and puts a "No" answer for the group 6 basement question into the shared
 * App.ListReponse. listView_ItemSelected keeps the chosen group 5 answer in pHCalc, and
 * OnNext_Clicked writes it to App.ListReponse under Id 5 before opening AboutLandPage. Tapping the
 * label flips the checkmark image and swaps the Id 6 answer between the records with ids 15 and
 * 16. An entry whose Id already exists is updated in place, so revisiting the page keeps one entry
 * per Id.
 */
using GalroNor.Models;
using PHCalculatrice.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroNor.Views.En
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinishesandOptionsPage : ContentPage
    {
        Groups group;
        /// <summary>
        /// Group 5 answer from the last list selection; null until the user picks one.
        /// </summary>
        PHCalc pHCalc;
        PHCalc pHCalcBasementNo;
        PHCalc pHCalcBasementYes;
        public List<PHCalc> listPhCalcs;
        Groups groupBasement;

        public FinishesandOptionsPage()
        {
            InitializeComponent();
            // LoadData is async void, so the constructor returns before the database calls finish,
            // and each field stays null until its await completes.
            LoadData();

        }
        public async void LoadData()
        {
            group = await App.CalculatriceDatabase.GetGroupAsync(5);

            question.Text = group.GroupQuestionEn;

            listPhCalcs = App.CalculatriceDatabase.GetPHCalc(5);

            //Order by ID  to make sure they are not displayed randomly
            listPhCalcs = listPhCalcs.OrderBy(q => q.ID).ToList();
            listView.ItemsSource = listPhCalcs;

            PremiumAppointments.Text = "* Premium Appointments include predominantly hardwood and ceramic floors, " +
                                        "upgraded fixtures & lighting, wood cabinets, fireplace, upgraded countertops, decks.";


            groupBasement = await App.CalculatriceDatabase.GetGroupAsync(6);
            basement.Text = groupBasement.GroupQuestionEn;

            pHCalcBasementYes = await App.CalculatriceDatabase.GetPHCalcByIdAsync(15);
            pHCalcBasementNo = await App.CalculatriceDatabase.GetPHCalcByIdAsync(16);

            // The basement answer is set to No (id 16) on every load, which overwrites an earlier
            // Yes already in App.ListReponse.
            var reponse = new Reponse { Id = 6, GroupQuestion = groupBasement.GroupNameEn, Question = groupBasement.GroupQuestionEn,
                                                AnswerSelected = pHCalcBasementNo, Montant = pHCalcBasementNo.Montant };
            if (App.ListReponse.Exists(r => r.Id == 6))
            {
                // Exists has just confirmed the entry, so SingleOrDefault is not null here; it
                // would throw if two entries shared Id 6.
                App.ListReponse.SingleOrDefault(r => r.Id == 6).GroupQuestion = groupBasement.GroupNameEn;
                App.ListReponse.SingleOrDefault(r => r.Id == 6).Question = groupBasement.GroupQuestionEn;
                App.ListReponse.SingleOrDefault(r => r.Id == 6).AnswerSelected = pHCalcBasementNo;
                App.ListReponse.SingleOrDefault(r => r.Id == 6).Montant = pHCalcBasementNo.Montant;
            }
            else
            {
                App.ListReponse.Add(reponse);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();


        }

        async void OnNext_Clicked(object sender, EventArgs e)
        {
            // A selection is required because the answer stored below is pHCalc, which
            // listView_ItemSelected sets from the selected item.
            if (listView.SelectedItem == null)
            {
               await DisplayAlert("Alert", "Please choose an answer", "OK");
                return;
            }

            var reponse = new Reponse { Id = 5, GroupQuestion = group.GroupNameEn, Question = group.GroupQuestionEn, 
                                    AnswerSelected = pHCalc, Montant = pHCalc.Montant };
            if (App.ListReponse.Exists(r => r.Id == 5))
            {
                App.ListReponse.SingleOrDefault(r => r.Id == 5).GroupQuestion = group.GroupNameEn;
                App.ListReponse.SingleOrDefault(r => r.Id == 5).Question = group.GroupQuestionEn;
                App.ListReponse.SingleOrDefault(r => r.Id == 5).AnswerSelected = pHCalc;
                App.ListReponse.SingleOrDefault(r => r.Id == 5).Montant = pHCalc.Montant;
            }
            else
            {
                App.ListReponse.Add(reponse);
            }

            await Navigation.PushAsync(new AboutLandPage());
        }

        async void OnCancel_Clicked(object sender, EventArgs e)
        {
            // Pushes a new MainPage instead of popping, so the earlier pages stay on the
            // navigation stack.
            await Navigation.PushAsync(new MainPage());
        }

        void listView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // The as cast yields null for a cleared selection or a non-PHCalc item, which leaves
            // pHCalc null.
            pHCalc = e.SelectedItem as PHCalc;
        }

        async void OnBack_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        void OnlabelTapped(object sender, EventArgs e)
        {
            // Until LoadData has stored the Id 6 answer, with its last await, the tap does nothing.
            if (pHCalcBasementNo == null) return;
            // The image file name is the only record of the toggle state. "checkmarkidle.png"
            // means unchecked, so the tap checks it and stores Yes (id 15). Any other file name
            // counts as checked, so the tap goes back to No (id 16).
            if (String.Compare(((FileImageSource)checkimge.Source).File, "checkmarkidle.png") == 0)
            {
                checkimge.Source = "checkmark.png";

                App.ListReponse.SingleOrDefault(r => r.Id == 6).GroupQuestion = groupBasement.GroupNameEn;
                App.ListReponse.SingleOrDefault(r => r.Id == 6).Question = groupBasement.GroupQuestionEn;
                App.ListReponse.SingleOrDefault(r => r.Id == 6).AnswerSelected = pHCalcBasementYes;
                App.ListReponse.SingleOrDefault(r => r.Id == 6).Montant = pHCalcBasementYes.Montant;
            }
            else
            {
                checkimge.Source = "checkmarkidle.png";

                App.ListReponse.SingleOrDefault(r => r.Id == 6).GroupQuestion = groupBasement.GroupNameEn;
                App.ListReponse.SingleOrDefault(r => r.Id == 6).Question = groupBasement.GroupQuestionEn;
                App.ListReponse.SingleOrDefault(r => r.Id == 6).AnswerSelected = pHCalcBasementNo;
                App.ListReponse.SingleOrDefault(r => r.Id == 6).Montant = pHCalcBasementNo.Montant;
            }
        }


    }
}
