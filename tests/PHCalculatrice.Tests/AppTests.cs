/*
 * Drives the App through a Phone that reads newline-joined commands from a reader and prints every
 * screen to a writer, then checks the resulting transcript text. The other test classes import Use
 * statically, together with the two command scripts that reach the English and French result
 * pages. LastScreen cuts the transcript down to the final screen header, so assertions see only
 * the page the commands ended on. The settings test reads App.Language and App.Unites as static
 * members after the run, so their values outlive the App instance that set them.
 */
using System.IO;
using System.Linq;
using GalroNor;
using PhoneStandIn;
using Xunit;

namespace PHCalculatrice.Tests
{
    /// <summary>
    /// Runs App on the phone stand-in as the start does, with the user's commands, and reads the
    /// screens it printed.
    /// </summary>
    public class AppTests
    {
        // From the English home page: Engineered Log Home, Bungalow, walkout Yes, 2000 ft², no
        // garage, premium finishes with a finished basement, well Yes, then Results.
        internal static readonly string[] EnglishEstimate =
            { "2", "3", "7", "2", "5", "2", "5", "2 2000", "4", "7", "3", "4", "7", "2", "5", "2" };

        // Settings French and meters, then from the French home page: Maison en poutre et poteau,
        // Deux étages, walkout Non, a blank area, the double garage attached, standard finishes
        // with a finished basement, well Non, then Résultats.
        internal static readonly string[] FrenchEstimate =
            { "1", "3", "4", "6", "2", "4", "7", "3", "5", "3", "5", "4", "3", "7", "2", "4", "7", "3", "5", "2" };

        /// <summary>
        /// Each call starts a new App on a fresh Phone. Run must return 0, or the test fails before
        /// any screen text is checked.
        /// </summary>
        internal static string Use(params string[] commands)
        {
            var screen = new StringWriter();
            var phone = new Phone(new StringReader(string.Join("\n", commands)), screen);
            Assert.Equal(0, phone.Run(new App()));
            return screen.ToString();
        }

        /// <summary>
        /// Headers are printed as "=== Title ===" followed by a newline, so "=== " with its
        /// trailing space matches only the opening marker. With no header at all, LastIndexOf
        /// returns -1 and Substring throws.
        /// </summary>
        internal static string LastScreen(string transcript) => transcript.Substring(transcript.LastIndexOf("=== "));

        [Fact]
        public void TheHomePagePicksTheBackgroundForThePhoneScreen()
        {
            // With no commands the phone has nothing to read, so the background line must come
            // from the page shown at start.
            Assert.Contains("background: homebackground1080x1920", Use());
        }

        [Fact]
        public void SettingsFrenchAndMetersOpenTheFrenchHomePage()
        {
            Assert.StartsWith("=== MainPageFr ===", LastScreen(Use("1", "3", "4", "6")));
            Assert.Equal(("Fr", "Meter"), (App.Language, App.Unites));
        }

        [Fact]
        public void TheEnglishEstimateGivesItsFiveFigures()
        {
            var result = LastScreen(Use(EnglishEstimate));

            Assert.StartsWith("=== Result ===", result);
            Assert.Contains("label: Cost per square foot of living space, excluding garage\n    label: $ 278\n", result);
            // Figure lines begin with four spaces and "label: ", an 11-character prefix that
            // Substring(11) drops. 555,000 over 2000 ft² is 277.5, printed as 278. The fourth and
            // fifth figures are 1.25 and 0.25 times the first.
            Assert.Equal(new[] { "$ 555,000", "$ 278", "$ 2,081", "$ 693,750", "$ 138,750" },
                result.Split('\n').Where(line => line.StartsWith("    label: $")).Select(line => line.Substring(11)));
        }

        [Fact]
        public void TheFrenchEstimateWithMetersIsPerSquareMeterAndKeepsTheBackButton()
        {
            // After the extra "back" command, the final screen must still be Résultats, with the
            // CAD total unchanged.
            var result = LastScreen(Use(FrenchEstimate.Append("back").ToArray()));

            Assert.StartsWith("=== Résultats ===", result);
            Assert.Contains("label: $ 3,544,772\n", result);
            Assert.Contains("label: Coût au mètre carré de surface habitable, hors le garage\n    label: $ 3,510\n", result);
        }

        [Fact]
        public void NextWithoutAnAnswerAndAnAreaThatIsNotANumberRaiseAlertsAndStay()
        {
            var transcript = Use("2", "7", "3", "7", "2", "5", "2", "5", "2 abc", "4");

            // Each alert is printed right after its echoed command and is followed by the same
            // page header again, which shows that the page did not change.
            Assert.Contains("> 7\n[alert] Alert: Please choose an answer\n\n=== Type of Home ===", transcript);
            Assert.Contains("> 4\n[alert] Alert: Please enter a vaild number\n\n=== Square footage ===", transcript);
        }

        [Fact]
        public void TheBackArrowTheBackButtonAndTheHomeIconNavigate()
        {
            var transcript = Use("2", "6", "2", "back", "2", "1");

            // Each of these three commands is echoed and followed by a blank line and the MainPage
            // header, so each one must land on the English home page.
            Assert.Contains("> 6\n\n=== MainPage ===", transcript);
            Assert.Contains("> back\n\n=== MainPage ===", transcript);
            Assert.Contains("> 1\n\n=== MainPage ===", transcript);
        }

        [Fact]
        public void TheLinksOfInfoServicesAndContactOpen()
        {
            // The script visits several pages and presses their link buttons. Each link is printed
            // as an "[open]" line followed by its target.
            var transcript = Use("4", "2", "1", "3", "2", "3", "4", "1", "5", "12", "13", "14");

            Assert.Contains("[open] http://www.samplebuilders.example/privacy-policy.php", transcript);
            Assert.Contains("[open] http://www.homebuilder.example/choose-your-plan.php", transcript);
            Assert.Contains("[open] http://www.homebuilder.example/custom-home-construction-packages.php", transcript);
            Assert.Contains("[open] http://www.homebuilder.example/construction-project-management.php", transcript);
            Assert.Contains("[open] https://www.facebook.com/examplebuilder/", transcript);
            Assert.Contains("[open] mailto:info@builder.example?subject=", transcript);
            Assert.Contains("[open] http://www.builder.example/index.php", transcript);
        }
    }
}
