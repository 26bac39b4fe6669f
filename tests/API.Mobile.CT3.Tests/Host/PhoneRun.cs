using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace API.Mobile.CT3.Tests.Host
{
    /// <summary>
    /// The app as its users run it: the phone host (stubs/PhoneHost) started as a program of its own, with its settings
    /// in the environment and a fresh secure store; Do types a command and returns the screen printed after it.
    /// </summary>
    public sealed class PhoneRun : IDisposable
    {
        static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

        readonly Process process;
        readonly BlockingCollection<string> lines = new BlockingCollection<string>();
        readonly StringBuilder log = new StringBuilder();
        readonly string home = Path.Combine(Path.GetTempPath(), "ct3-phone-" + Guid.NewGuid().ToString("N"));

        /// <summary>The screen last printed.</summary>
        public string Screen { get; private set; }

        /// <summary>Starts the app; settings are the host's environment variables (CT3_AUTH_SERVER_URL...).</summary>
        public PhoneRun(IDictionary<string, string> settings = null)
        {
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "PhoneHost.dll"));
            // The secure store (stubs/Xamarin.Essentials) lives under the user's local data: one per run.
            start.Environment["XDG_DATA_HOME"] = home;
            foreach (var setting in settings ?? new Dictionary<string, string>())
                start.Environment[setting.Key] = setting.Value;
            process = Process.Start(start);
            process.OutputDataReceived += (s, e) =>
            {
                if (e.Data == null)
                    lines.CompleteAdding();
                else
                    lines.Add(e.Data);
            };
            process.ErrorDataReceived += (s, e) =>
            {
                lock (log)
                    log.AppendLine(e.Data);
            };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            Screen = Read();
        }

        /// <summary>Types one command and returns the screen printed after it (with any alert that opened).</summary>
        public string Do(string command)
        {
            try
            {
                process.StandardInput.WriteLine(command);
                process.StandardInput.Flush();
            }
            catch (IOException)
            {
                // The host has ended: Read says so, with what it printed last.
            }
            return Screen = Read();
        }

        /// <summary>Shows the screen until it contains text (the app moves on by itself: replies, timers).</summary>
        public string WaitFor(string text)
        {
            var watch = Stopwatch.StartNew();
            while (!Do("show").Contains(text))
            {
                if (watch.Elapsed > Wait)
                    throw new TimeoutException("The screen never showed \"" + text + "\":\n" + Screen + Log());
                System.Threading.Thread.Sleep(200);
            }
            return Screen;
        }

        /// <summary>Shows the screen until it no longer contains text.</summary>
        public string WaitForNo(string text)
        {
            for (var look = 0; look < 100 && Do("show").Contains(text); look++)
                System.Threading.Thread.Sleep(200);
            Assert.DoesNotContain(text, Screen);
            return Screen;
        }

        // Everything up to the end of the next screen.
        string Read()
        {
            var text = new StringBuilder();
            while (true)
            {
                if (!lines.TryTake(out var line, Wait))
                    throw new InvalidOperationException((lines.IsCompleted ? "The phone host ended:\n" : "The phone host printed no screen:\n") + text + Log());
                text.AppendLine(line);
                if (line == "----")
                    return text.ToString();
            }
        }

        string Log()
        {
            lock (log)
                return "\n(log)\n" + log;
        }

        public void Dispose()
        {
            if (!process.HasExited)
            {
                process.StandardInput.WriteLine("quit");
                process.StandardInput.Flush();
                if (!process.WaitForExit(5000))
                    process.Kill();
            }
            process.Dispose();
            if (Directory.Exists(home))
                Directory.Delete(home, true);
        }
    }
}
