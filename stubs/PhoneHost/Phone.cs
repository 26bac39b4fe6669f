// Part of the phone host (stands in for the phone and its renderer): the phone itself. It starts an app on the
// headless platform, shows its pages as a renderer would (Appearing/Disappearing, alerts and action sheets), prints
// the screen, and carries out typed commands. Nothing here knows the app: Start is given the code that creates it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    public sealed partial class Phone
    {
        readonly MainThread main = new MainThread();
        readonly Screen screen = new Screen();
        readonly TextWriter output;
        readonly List<Dialog> dialogs = new List<Dialog>();
        List<Page> shown = new List<Page>();
        Application app;

        /// <summary>An open alert or action sheet, waiting for its answer.</summary>
        sealed class Dialog
        {
            public string Kind, Title, Message, Cancel;
            public List<string> Buttons = new List<string>();
            public Action<string> Answer;

            public override string ToString() =>
                (Kind + ": " + Title + (string.IsNullOrEmpty(Message) ? "" : " / " + Message) + " " +
                string.Join(" ", Buttons.Select(b => "[" + b + "]"))).Replace("\r\n", "\\n").Replace("\n", "\\n");
        }

        Phone(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>
        /// What the phone does to start an app (MainActivity: Forms.Init, then LoadApplication): sets up the headless
        /// platform, then on the main thread runs create (the app's DependencyService implementations and the app
        /// itself) and starts the app.
        /// </summary>
        public static Phone Start(Func<Application> create, TextWriter output)
        {
            var phone = new Phone(output);
            phone.main.Crashed = phone.Crash;
            Device.PlatformServices = new HeadlessPlatform(phone.main, () => phone.Quit(0), phone.Write);
            Device.Info = new PhoneScreen();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            MessagingCenter.Subscribe<Page, AlertArguments>(phone, Page.AlertSignalName, (page, alert) =>
            {
                var dialog = new Dialog { Kind = "Alert", Title = alert.Title, Message = alert.Message, Cancel = alert.Cancel };
                if (alert.Accept != null)
                    dialog.Buttons.Add(alert.Accept);
                if (alert.Cancel != null)
                    dialog.Buttons.Add(alert.Cancel);
                dialog.Answer = answer => alert.SetResult(answer == alert.Accept);
                phone.Open(dialog);
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(phone, Page.ActionSheetSignalName, (page, sheet) =>
            {
                var dialog = new Dialog { Kind = "Sheet", Title = sheet.Title, Cancel = sheet.Cancel };
                if (!string.IsNullOrEmpty(sheet.Destruction))
                    dialog.Buttons.Add(sheet.Destruction);
                dialog.Buttons.AddRange(sheet.Buttons ?? Enumerable.Empty<string>());
                if (!string.IsNullOrEmpty(sheet.Cancel))
                    dialog.Buttons.Add(sheet.Cancel);
                dialog.Answer = sheet.SetResult;
                phone.Open(dialog);
            });
            phone.main.AfterEach = phone.Render;
            try
            {
                phone.main.Invoke(() =>
                {
                    phone.app = create();
                    phone.app.SendStart();
                    return 0;
                });
            }
            catch (Exception e)
            {
                phone.Crash(e);
            }
            phone.Settle();
            return phone;
        }

        /// <summary>Prints the screen, then carries out each line of input as a command and prints the screen after it,
        /// until "quit" or the end of the input.</summary>
        public void Serve(TextReader input)
        {
            Write(Show());
            string line;
            while ((line = input.ReadLine()) != null && line.Trim() != "quit")
                Write(Do(line));
        }

        /// <summary>The screen as it is now.</summary>
        public string Show() => main.Invoke(Print);

        /// <summary>Carries out one typed command and returns the screen after it.</summary>
        public string Do(string command)
        {
            string error = null;
            try
            {
                main.Invoke(() =>
                {
                    try { Run(command); }
                    catch (CommandException e) { error = e.Message; }
                    return 0;
                });
            }
            catch (Exception e)
            {
                Crash(e);
            }
            Settle();
            var text = Show();
            return error == null ? text : error + Environment.NewLine + text;
        }

        // Lets the work a command started (handlers, continuations, quick loopback replies) finish before the screen
        // is read.
        void Settle() => main.WaitQuiet(TimeSpan.FromMilliseconds(150), TimeSpan.FromSeconds(3));

        void Open(Dialog dialog)
        {
            main.Post(() =>
            {
                dialogs.Add(dialog);
                Write(dialog.ToString());
            });
        }

        void Write(string text)
        {
            lock (output)
            {
                output.WriteLine(text);
                output.Flush();
            }
        }

        void Crash(Exception e)
        {
            Write("The app stopped: " + e);
            Quit(1);
        }

        void Quit(int code)
        {
            lock (output)
                output.Flush();
            Environment.Exit(code);
        }

        // The pages on the screen now, outermost first: a modal page covers the main page; a navigation or tabbed page
        // shows its current page, a flyout page its flyout and its detail.
        List<Page> Chain()
        {
            var chain = new List<Page>();
            var root = app?.MainPage;
            var modal = root?.Navigation.ModalStack;
            if (modal != null && modal.Count > 0)
                root = modal[modal.Count - 1];
            Add(chain, root);
            return chain;
        }

        static void Add(List<Page> chain, Page page)
        {
            if (page == null)
                return;
            chain.Add(page);
            switch (page)
            {
                case FlyoutPage flyout:
                    Add(chain, flyout.Flyout);
                    Add(chain, flyout.Detail);
                    break;
                case IPageContainer<Page> container:
                    Add(chain, container.CurrentPage);
                    break;
            }
        }

        // The renderer's pass after each piece of main-thread work: every page the app holds is drawn (so its alerts
        // can show), and pages that came onto or left the screen get Appearing / Disappearing.
        void Render()
        {
            if (app == null)
                return;
            var all = new List<Page>();
            Add(all, app.MainPage);
            foreach (var page in app.MainPage?.Navigation.ModalStack ?? new List<Page>())
                Add(all, page);
            foreach (var page in all.ToList())
                all.AddRange(page.Navigation.NavigationStack);
            foreach (var page in all)
                if (!page.IsPlatformEnabled)
                    page.IsPlatformEnabled = true;
            var now = Chain();
            var gone = shown.Where(p => !now.Contains(p)).Reverse().ToList();
            var came = now.Where(p => !shown.Contains(p)).ToList();
            shown = now;
            foreach (var page in gone)
                ((IPageController)page).SendDisappearing();
            foreach (var page in came)
                ((IPageController)page).SendAppearing();
        }

        // The page whose content fills the screen.
        Page Current() => Chain().LastOrDefault(p => !(p is IPageContainer<Page>) && !(p is FlyoutPage)
            && !(p.Parent is FlyoutPage f && f.Flyout == p));

        FlyoutPage Flyout() => Chain().OfType<FlyoutPage>().LastOrDefault();

        string Print()
        {
            var page = Current();
            var text = new List<string> { "== " + (page?.Title ?? "") + " ==" };
            var flyout = Flyout();
            if (flyout != null)
                text.Add("Menu: " + string.Join(" | ", screen.Read(flyout.Flyout).Where(l => l.Kind == "Row").Select(l => Plain(l.Text))));
            var toolbar = page == null ? new List<ToolbarItem>() : Chain().SelectMany(p => p.ToolbarItems).ToList();
            if (toolbar.Count > 0)
                text.Add("Toolbar: " + string.Join(" ", toolbar.Select(t => "[" + t.Text + "]")));
            if (page != null)
                text.AddRange(screen.Read(page).Select(l => l.ToString()));
            text.AddRange(dialogs.Select(d => d.ToString()));
            text.Add("----");
            return string.Join(Environment.NewLine, text);
        }
    }
}
