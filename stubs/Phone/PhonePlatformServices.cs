// Stand-in for the phone and its renderer: the platform services that Forms.Init sets up on an
// Android phone, answered by the phone stand-in's main loop and screen.
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneStandIn
{
    class PhonePlatformServices : IPlatformServices
    {
        readonly Phone phone;

        public PhonePlatformServices(Phone phone)
        {
            this.phone = phone;
        }

        public bool IsInvokeRequired => !phone.OnMainThread;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Always Light here. On Android, the theme follows the system's dark mode setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => phone.Post(_ => action(), null);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => phone.Post(__ => { if (!callback()) timer.Dispose(); }, null), null, interval, interval);
        }

        public void OpenUriAction(Uri uri) => phone.Screen.WriteLine("[open] " + uri);

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Caption: return 12;
                case NamedSize.Body: return 16;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                case NamedSize.Header: return 96;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

        // The screen is text: a view takes one line of its width.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(Math.Min(widthConstraint, Phone.ScreenWidth), 20));

        public void QuitApplication() => phone.Quit();

        /// <summary>
        /// Throws where Android returns a working ticker, so any animation started on a page fails
        /// here.
        /// </summary>
        public Ticker CreateTicker() => throw new NotSupportedException("The phone stand-in runs no animations.");

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException("The phone stand-in loads no images.");

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("The phone stand-in has no isolated storage.");
    }
}
