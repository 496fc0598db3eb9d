/*
 * Lets the user pick a language and a length unit from two lists, writing the chosen Name into the
 * static App.Language and App.Unites settings. The lists are filled in the constructor and bound
 * in OnAppearing. Cancel then opens the main page that matches App.Language.
 */
using GalroNor.Models;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroNor.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectionPage : ContentPage {

        /// <summary>
        /// These are static, so each new page instance replaces both lists in its constructor.
        /// </summary>
        static List<Language> listLang;
        static List<Unites> listUnites;

        public SelectionPage() {
            InitializeComponent();

            listLang = new List<Language>();
            listUnites = new List<Unites>();

            listLang.Add(new Language() { Id = 1, Name = "En", Text = "English / Anglais" });
            listLang.Add(new Language() { Id = 2, Name = "Fr", Text = "French / Français" });

            listUnites.Add(new Unites() { Id = 1, Name = "Meter", Text = "Meter / Mètre" });
            listUnites.Add(new Unites() { Id = 2, Name = "Foot", Text = "Foot / Pied" });

        }

        protected override void OnAppearing() {
            base.OnAppearing();
            // Binding here, not in the constructor, reruns each time the page comes back into
            // view.
            listViewLang.ItemsSource = listLang;
            listViewUnites.ItemsSource = listUnites;
        }

        private void listViewLang_ItemSelected(object sender, SelectedItemChangedEventArgs e) {
            // e.SelectedItem is null when the selection is cleared; the language then stays as it
            // was.
            if (e.SelectedItem == null) return;
            App.Language = (e.SelectedItem as Language).Name;

        }

        private void listViewUnites_ItemSelected(object sender, SelectedItemChangedEventArgs e) {

            if (e.SelectedItem == null) return;
            // Stores the Name, for example "Foot", not the Id.
            App.Unites = (e.SelectedItem as Unites).Name;

        }

        //Event bouton Cancel
        async void OnCancel_Clicked(object sender, EventArgs e) {
            // Any value other than "En" or "Fr" leaves the page without navigating.
            if (App.Language == "En") {
                await Navigation.PushAsync(new MainPage());
            }
            else if (App.Language == "Fr") {
                await Navigation.PushAsync(new MainPageFr());
            }
        }


    }
}
