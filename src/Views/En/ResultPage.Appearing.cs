/*
 * Resets the currency buttons each time the result page appears, so CDN starts highlighted.
 */
using System;
using Xamarin.Forms;


namespace GalroNor.Views.En
{
    public partial class ResultPage : ContentPage
    {
        protected override void OnAppearing()
        {
            base.OnAppearing();

             // White sets CDN apart from the USD and EURO buttons, which are cleared to
             // transparent.
             btnCDN.BackgroundColor = Color.White;
             btnUSD.BackgroundColor = Color.Transparent;
             btnEURO.BackgroundColor = Color.Transparent;
            
           }
    }

}
