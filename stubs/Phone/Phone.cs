// Stand-in for the phone and its renderer: does what Forms.Init does on an Android phone, runs the
// main loop, shows each page as text and takes the user's taps, typing and back button as
// commands: "N" taps element N, "N text" types into entry or editor N, "back" presses back.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneStandIn
{
    public sealed class Phone : SynchronizationContext
    {
        public const double ScreenWidth = 1080, ScreenHeight = 1920;

        readonly TextReader commands;
        readonly BlockingCollection<(SendOrPostCallback Callback, object State)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly int mainThread = Environment.CurrentManagedThreadId;
        readonly SynchronizationContext previous = Current;
        readonly List<(Action Tap, Action<string> Type)> controls = new List<(Action, Action<string>)>();
        int operations;
        Page shown;
        bool quit;

        internal TextWriter Screen { get; }

        internal bool OnMainThread => Environment.CurrentManagedThreadId == mainThread;

        /// <summary>
        /// What Forms.Init does on the phone; call it on the thread that then runs the app.
        /// </summary>
        public Phone(TextReader commands, TextWriter screen)
        {
            this.commands = commands;
            Screen = screen;
            SetSynchronizationContext(this);
            Device.PlatformServices = new PhonePlatformServices(this);
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
            {
                Screen.WriteLine($"[alert] {alert.Title}: {alert.Message}");
                // Every alert is answered at once with true and written to the screen, so
                // DisplayAlert returns without waiting. On Android, the dialog stays open until
                // the user taps a button.
                alert.SetResult(true);
            });
        }

        /// <summary>
        /// Shows the app and runs it on the commands until they end. Returns the exit code: 1 when
        /// the app crashed.
        /// </summary>
        public int Run(Application app)
        {
            try
            {
                app.SendStart();
                Show(app);
                string line;
                while (!quit && (line = commands.ReadLine()) != null)
                {
                    Screen.WriteLine("> " + line);
                    Execute(app, line.Trim());
                    if (!quit)
                        Show(app);
                }
                return 0;
            }
            catch (Exception e)
            {
                Screen.WriteLine("[crash] " + e);
                return 1;
            }
            finally
            {
                MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
                SetSynchronizationContext(previous);
            }
        }

        internal void Quit() => quit = true;

        /// <summary>
        /// Posted work runs only when RunUntilIdle drains the queue after each command. Android's
        /// main looper, by contrast, runs posted work continuously.
        /// </summary>
        public override void Post(SendOrPostCallback callback, object state) => queue.Add((callback, state));

        public override void OperationStarted() => Interlocked.Increment(ref operations);

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref operations);
            Post(_ => { }, null);
        }

        public override SynchronizationContext CreateCopy() => this;

        // Runs the queued work, and waits for the async work under way, until the app is idle.
        void RunUntilIdle()
        {
            while (queue.Count > 0 || Volatile.Read(ref operations) > 0)
            {
                var work = queue.Take();
                work.Callback(work.State);
            }
        }

        void Show(Application app)
        {
            RunUntilIdle();
            for (var page = CurrentPage(app); page != shown; page = CurrentPage(app))
            {
                shown?.SendDisappearing();
                shown = page;
                page.IsPlatformEnabled = true;
                // Every page is laid out at a fixed 1080 by 1920, whatever the device.
                page.Layout(new Rectangle(0, 0, ScreenWidth, ScreenHeight));
                page.SendAppearing();
                RunUntilIdle();
            }
            Print(shown);
        }

        static Page CurrentPage(Application app)
        {
            var page = app.MainPage;
            while (page is IPageContainer<Page> container && container.CurrentPage != null)
                page = container.CurrentPage;
            return page;
        }

        void Execute(Application app, string line)
        {
            if (line == "back")
            {
                // Unhandled on the first page, the back button closes the app, as on Android.
                if (!app.MainPage.SendBackButtonPressed())
                    quit = true;
                return;
            }
            var parts = line.Split(' ', 2);
            if (!int.TryParse(parts[0], out var number) || number < 1 || number > controls.Count)
            {
                Screen.WriteLine("[phone] type N to tap element N, N text to type into it, or back");
                return;
            }
            var control = controls[number - 1];
            if (control.Type != null)
                control.Type(parts.Length > 1 ? parts[1] : "");
            else
                control.Tap();
        }

        void Print(Page page)
        {
            controls.Clear();
            Screen.WriteLine();
            Screen.WriteLine("=== " + (page.Title ?? page.GetType().Name) + " ===");
            if (page.BackgroundImageSource is FileImageSource background)
                Screen.WriteLine("background: " + background.File);
            foreach (var item in page.ToolbarItems)
                Line(((IMenuItemController)item).Activate, null, "toolbar: " + string.Join(" ", item.Text, (item.IconImageSource as FileImageSource)?.File).Trim());
            Walk(page);
        }

        void Walk(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Label label when !string.IsNullOrEmpty(label.Text):
                    Line(TapOf(label), null, "label: " + label.Text);
                    break;
                case Button button:
                    Line(button.SendClicked, null, "button: " + button.Text?.Trim() + (button.IsEnabled ? "" : " (disabled)"));
                    break;
                case Image image:
                    Line(TapOf(image), null, "image: " + (image.Source as FileImageSource)?.File);
                    break;
                case Entry entry:
                    Line(null, text => entry.Text = text, $"entry ({entry.Placeholder}): {entry.Text}");
                    break;
                case Editor editor:
                    Line(null, text => editor.Text = text, $"editor ({editor.Placeholder}): {editor.Text}");
                    break;
                case ListView list:
                    foreach (var item in list.ItemsSource ?? Array.Empty<object>())
                        Line(() => list.SelectedItem = item, null, "item: " + ShownAs(list, item) + (Equals(item, list.SelectedItem) ? " (selected)" : ""));
                    return;
            }
            foreach (var child in element.LogicalChildren)
                Walk(child);
        }

        static Action TapOf(View view)
        {
            var taps = view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
            return taps.Count == 0 ? null : () => taps.ForEach(tap => tap.SendTapped(view));
        }

        // The item as its ItemTemplate shows it: the texts of the template's labels bound to it.
        static string ShownAs(ListView list, object item)
        {
            if (!(list.ItemTemplate?.CreateContent() is ViewCell cell))
                return item?.ToString();
            cell.BindingContext = item;
            var texts = new List<string>();
            void Collect(Element element)
            {
                if (element is Label label && !string.IsNullOrEmpty(label.Text))
                    texts.Add(label.Text);
                foreach (var child in element.LogicalChildren)
                    Collect(child);
            }
            Collect(cell.View);
            return string.Join(" ", texts);
        }

        void Line(Action tap, Action<string> type, string text)
        {
            if (tap == null && type == null)
            {
                Screen.WriteLine("    " + text);
                return;
            }
            controls.Add((tap, type));
            Screen.WriteLine($"[{controls.Count}] {text}");
        }

        class SystemResources : ISystemResourcesProvider
        {
            /// <summary>
            /// Returns an empty dictionary, so system styles such as Device.Styles.TitleStyle
            /// resolve to nothing here, unlike Android, which supplies them.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}
