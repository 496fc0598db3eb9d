/*
 * Holds application-wide static state and builds the root page. The constructor resets Language to
 * "En", Unites to "Foot" and Area to 1000, and registers two colors in a new resource dictionary.
 * It then wraps MainPage in a NavigationPage styled with those colors. The database is created on
 * the first read of CalculatriceDatabase, and ListGroups reads through that property, so the first
 * group lookup can also open and fill the database.
 */
using System.Collections.Generic;
using System.Text;
using GalroNor.Data;
using GalroNor.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroNor
{
    public partial class App : Application
    {
        //Data base and List
        private static CalculatriceDatabase calculatriceDatabase;
        private static List<Groups> listGroups;
        public static double Area;
        private static List<Reponse> listReponse;
        public static StringBuilder stringBuilder;
        //language variable
        public static string Language = "En";
        //units variable
        public static string Unites = "Foot";

        //Normal operations
        public App()
        {
            InitializeComponent();
            //                                    Global Resources
            Resources = new ResourceDictionary();
            Resources.Add("DarkBlue", Color.FromHex("003056"));
            Resources.Add("white", Color.FromHex("ffffff"));
            //Default Language
            Language = "En";
            Unites = "Foot";
            Area = 1000;
            var navbar = new NavigationPage(new MainPage());
            navbar.BarBackgroundColor = (Color)Current.Resources["DarkBlue"];
            navbar.BarTextColor = (Color)Current.Resources["white"];
            MainPage = navbar;
        }

        public static CalculatriceDatabase CalculatriceDatabase
        {
            get
            {
                // Built only when no instance exists yet; every later read returns the same
                // object.
                if (calculatriceDatabase == null)
                {
                    calculatriceDatabase = new CalculatriceDatabase(
                        DependencyService.Get<IFileHelper>().GetLocalFilePath("SolviLorDB.db"));
                    // RemplireTableau runs once, right after construction and before the instance
                    // is handed to any caller.
                    calculatriceDatabase.RemplireTableau();
                }
                return calculatriceDatabase;
            }
        }

        public int ResumeAtID { get; set; }

        public static List<Groups> ListGroups
        {
            get
            {
                if (listGroups == null)
                {
                    // The groups are loaded once and cached, so later database changes are not
                    // seen through this property.
                    listGroups = CalculatriceDatabase.GetGroups();
                }
                return listGroups;
            }
        }

        public static List<Reponse> ListReponse
        {
            get
            {
                if (listReponse == null)
                {
                    // Created empty on demand, so callers get a list rather than null.
                    listReponse = new List<Reponse>();
                }
                return listReponse;
            }
        }


        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
