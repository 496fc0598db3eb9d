using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroNor.Views.En
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResultPage : ContentPage
    {
        /// <summary>
        /// Builds the page from its XAML, compiled at build time by the XamlCompilation attribute.
        /// </summary>
        public ResultPage()
        {
            InitializeComponent();
        } // public ResultPage()
    } // public partial class ResultPage : ContentPage
} // namespace PHCalculatrice.Views.En
