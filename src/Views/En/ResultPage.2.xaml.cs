using System;
using Xamarin.Forms;


namespace GalroNor.Views.En
{
    public partial class ResultPage : ContentPage
    {
        public ResultPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resets the currency buttons to the CDN$ selection on every appearance, so returning to
        /// this page always shows Canadian dollars highlighted even if another was picked before.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

             btnCDN.BackgroundColor = new Color(1.0, 1.0, 1.0, 1.0);
             btnUSD.BackgroundColor = Color.Transparent;
             btnEURO.BackgroundColor = Color.Transparent;
            
           }

        /// <summary>
        /// Each currency handler only moves the white highlight to its own button and clears the
        /// other two; exactly one button is highlighted afterwards.
        /// </summary>
        async void USD_OnClicked(object sender, EventArgs e)
       
        {
          
            btnCDN.BackgroundColor = Color.Transparent;
            btnUSD.BackgroundColor = new Color(1.0, 1.0, 1.0, 1.0);
            btnEURO.BackgroundColor = Color.Transparent;
        }

        async void EURO_OnClicked(object sender, EventArgs e)
        {
       
            btnCDN.BackgroundColor = Color.Transparent;
            btnUSD.BackgroundColor =Color.Transparent;
            btnEURO.BackgroundColor = new Color(1.0, 1.0, 1.0, 1.0);
        }
        async void CAD_OnClicked (object sender, EventArgs e)
        {
            
            btnCDN.BackgroundColor = new Color(1.0, 1.0, 1.0, 1.0);
            btnUSD.BackgroundColor = Color.Transparent;
            btnEURO.BackgroundColor = Color.Transparent;
        }

        void OnCancel_Clicked(object sender, EventArgs e)
        {
         
            // Pops one page with animation; the toolbar home icon relies on this page sitting
            // directly above home on the stack.
            Navigation.PopAsync(true);
            
        }
    }

}
