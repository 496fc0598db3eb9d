/*
 * Home page shown without a navigation bar, where each tap handler pushes a new page onto the
 * navigation stack. The calculator tap picks the English or French page from App.Language and
 * pushes nothing for any other value. On size changes the background image is chosen from the
 * device idiom, the orientation and narrow bands of the shorter side. Sizes outside every band
 * keep the current image.
 */
using System;
using Xamarin.Forms;
using GalroNor.Views;
using GalroNor.Views.En;
using GalroNor.Views.En.Contact;
using GalroNor.Views.En.Services;
using GalroNor.Views.En.Info;
using GalroNor.Views.Fn;
using GalroNor.Views.Fn.Contact;
using GalroNor.Views.Fn.Info;


namespace GalroNor
{
    public partial class MainPage : ContentPage
    {
        //Language Constructor
        public MainPage()
        {
            InitializeComponent(); //new source
            NavigationPage.SetHasNavigationBar(this, false);
        }


        //CalcTapped Button Englisch
        async void OnCalcTapped(object sender, EventArgs e)
        {
            // Exact, case-sensitive comparison, so a value such as "en" matches neither branch.
            if (App.Language == "En")
            {
                await Navigation.PushAsync(new HomeTypePage());
            }
            else if (App.Language == "Fr")
            {
                await Navigation.PushAsync(new HomeTypeFnPage());
            }
        }



        async void OnSettings_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new SelectionPage());
        }


        async void OnContactTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ContactPage());
        }

        async void OnInfoTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new InfoPage());
        }

        async void OnServicesTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ServicesPage());
        }

        private void MainPage_OnSizeChanged(object sender, EventArgs e)
        {
            Rectangle bounds = Bounds;
            // Phones test only one band; tablets are handled by the block below, and other idioms
            // set nothing.
            if (Device.Idiom == TargetIdiom.Phone)
            {
                // Portrait when height is greater than width, so width is the shorter side; square
                // bounds fall to the landscape branch.
                if (bounds.Height > bounds.Width)
                {
                    // For example, width 1080 and height 1920 land in this band and pick the
                    // 1080x1920 image.
                    if (1078 <= bounds.Width && bounds.Width <= 1085)
                    {
                        BackgroundImage = "homebackground1080x1920";
                        // Straggler Iphone xr
                    }
                }
                else
                {
                    // Same band test on height, the shorter side in landscape; height 1080 picks
                    // the 1920x1080 image.
                    if (1078 <= bounds.Height && bounds.Height <= 1085)
                    {
                        BackgroundImage = "homebackground1920x1080";
                    }
                }
            }
            // Checking TargetIdiom.Tablet
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                // The four bands do not overlap, so at most one of these independent checks
                // assigns an image.
                if (bounds.Height > bounds.Width)
                {
                    // Width 768 in portrait selects the 768x1024 image.
                    if (765 <= bounds.Width && bounds.Width <= 770)
                    {
                        BackgroundImage = "homebackground768x1024";
                        //iPad 3,4,Air (non Mini),Air Pro 9.7,10.5 inches
                    }
                    if (1078 <= bounds.Width && bounds.Width <= 1085)
                    {
                        BackgroundImage = "homebackground1080x1920";
                        // Straggler Iphone xr
                    }
                    // Width 1496 selects the 1496x2048 image; a width of 1505 is in no band and
                    // leaves the image unchanged.
                    if (1490 <= bounds.Width && bounds.Width <= 1500)
                    {
                        BackgroundImage = "homebackground1496x2048";
                        //Chrome book Pixel Slate Machine
                    }
                    if (1530 <= bounds.Width && bounds.Width <= 1540)
                    {
                        BackgroundImage = "homebackground1536x2048";
                        // MiPad, iPad (2,Air Mini,Mini Mi),Mini 4
                    }
                }
                else
                {
                    // Landscape mirrors the portrait bands on height and picks the matching wide
                    // image, so height 1536 gives 2048x1536.
                    if (765 <= bounds.Height && bounds.Height <= 770)
                    {
                        BackgroundImage = "homebackground1024x768";
                        //iPad 3,4,Air (non Mini),Air Pro 9.7,10.5 inches
                    }
                    if (1078 <= bounds.Height && bounds.Height <= 1085)
                    {
                        BackgroundImage = "homebackground1920x1080";
                        // Straggler Iphone xr
                    }
                    if (1490 <= bounds.Height && bounds.Height <= 1500)
                    {
                        BackgroundImage = "homebackground2048x1496";
                        //Chrome book Pixel Slate Machine
                    }
                    if (1530 <= bounds.Height && bounds.Height <= 1540)
                    {
                        BackgroundImage = "homebackground2048x1536";
                        // MiPad, iPad (2,Air Mini,Mini Mi),Mini 4
                    }
                }
            }
        }
    }
}
