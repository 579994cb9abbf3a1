/*
 * Reads assembly metadata attributes for display and checks a remote page for a newer release.
 * CreateDecorator downloads the page at adapter, pulls a version out of it with a regex, and
 * compares it part by part with the local file version from InterruptDecorator. It raises its
 * messages on new threads through ValueItemComp. The ignored-version setting it writes stops a
 * repeat prompt for the same online version, and the callback col runs after the check ends or is
 * skipped.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace MusicTagWinApp.Common
{
    static class Setter
    {
        /// <summary>
        /// Page address used three ways: it is fetched for the version text, opened when the user
        /// accepts the prompt, and passed as the second format argument to the prompt and error
        /// messages.
        /// </summary>
        public static readonly string adapter = "https://blog.example/p/release-notes.html";
        /// <summary>
        /// NoInlining keeps each of these methods as its own stack frame, so GetExecutingAssembly
        /// resolves to this method's assembly. The title is returned when present and non-empty;
        /// otherwise the file name of the assembly's CodeBase is used without its extension.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static string SetupDecorator() {
            object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            if (customAttributes.Length > 0) {
                AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)customAttributes[0];
                if (titleAttribute.Title != "") {
                    return titleAttribute.Title;
                }
            }
            return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
        } 
        [MethodImpl(MethodImplOptions.NoInlining)] public static string ReadDecorator() {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        } 
        [MethodImpl(MethodImplOptions.NoInlining)] public static string MoveDecorator() {
            object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            if (customAttributes.Length == 0) {
                return "";
            }
            return ((AssemblyDescriptionAttribute)customAttributes[0]).Description;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] public static string ViewDecorator() {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
            if (attributes.Length == 0) {
                return "";
            }
            return ((AssemblyProductAttribute)attributes[0]).Product;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] public static string RestartDecorator() {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            if (attributes.Length == 0) {
                return "";
            }
            return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] public static string CompareDecorator() {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
            if (attributes.Length == 0) {
                return "";
            }
            return ((AssemblyCompanyAttribute)attributes[0]).Company;
        }

        /// <summary>
        /// This is the local version used for update comparison. When the attribute is absent, ""
        /// splits into one part, so CreateDecorator skips the comparison and shows its fallback
        /// message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static string InterruptDecorator() {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
            if (attributes.Length == 0) {
                return "";
            }
            return ((AssemblyFileVersionAttribute)attributes[0]).Version;
        }

        /// <summary>
        /// readkey true marks a startup check, which runs only when CheckForUpdatesOnStartup is set
        /// and never reports "up to date". Because the method is async void, callers get control
        /// back at the first await and cannot observe its completion except through col.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static async void CreateDecorator(bool readkey, Action col) {
            if (!readkey || MusicTagWinApp.Properties.Settings.Default.CheckForUpdatesOnStartup) {
                // Becomes true once a four-part comparison finishes or the request itself fails.
                // It stays false when the regex misses, either version lacks exactly four parts,
                // or parsing throws, and that triggers the fallback message.
                bool flag = false;
                // Each message runs on its own new thread, so this method does not wait for the
                // user to answer a dialog before reaching col.
                Action<ThreadStart> action = delegate(ThreadStart prompt)
                {
                    new Thread(prompt).Start();
                };
                try {
                    using (HttpClient httpClient = new HttpClient
                    {
                        Timeout = TimeSpan.FromSeconds(60)
                    }) {
                        httpClient.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (Windows NT 6.3; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/68.0.3440.106 Safari/537.36");
                        Match match = Regex.Match(await httpClient.GetStringAsync(Setter.adapter), "<p>当前版本：(.+)</p>");
                        if (match.Success) {
                            try {
                                string onlineVersion = match.Groups[1].Value.Trim();
                                string[] onlineStrings = onlineVersion.Split('.');
                                string[] localStrings = Setter.InterruptDecorator().Split('.');
                                if (localStrings.Length == 4 && onlineStrings.Length == 4) {
                                    int[] onlineNumbers = new int[4];
                                    int[] localNumbers = new int[4];
                                    int index = 0;
                                    // The lambda writes each parsed part into the next slot
                                    // through the shared index, which is reset before the local
                                    // parts are filled.
                                    MusicTag.Bridges.ProccesorAlgoBridge.QueryFactory<string>(onlineStrings, v => onlineNumbers[index++] = int.Parse(v));
                                    index = 0;
                                    MusicTag.Bridges.ProccesorAlgoBridge.QueryFactory<string>(localStrings, v => localNumbers[index++] = int.Parse(v));
                                    bool isLocalNewer = false;
                                    for (index = 0; index < localNumbers.Length; index++) {
                                        if (localNumbers[index] > onlineNumbers[index]) {
                                            isLocalNewer = true;
                                            break;
                                        }
                                        if (localNumbers[index] < onlineNumbers[index]) {
                                            // The prompt is skipped for a version the user already
                                            // accepted or declined. Yes opens the page, and both
                                            // Yes and No record this version so the prompt does
                                            // not appear again.
                                            if (onlineVersion != MusicTagWinApp.Properties.Settings.Default.IgnoreCheckSpecAppVersion) {
                                                action(delegate
                                                {
                                                    DialogResult result = MusicTag.Composer.ValueItemComp.OrderAuthentication(string.Format(MusicTagWinApp.Properties.Resources.CreateInterceptor(), onlineVersion, Setter.adapter));
                                                    switch (result) {
                                                        case DialogResult.Yes:
                                                            Process.Start(Setter.adapter);
                                                            MusicTagWinApp.Properties.Settings.Default.IgnoreCheckSpecAppVersion = onlineVersion;
                                                            break;
                                                        case DialogResult.No:
                                                            MusicTagWinApp.Properties.Settings.Default.IgnoreCheckSpecAppVersion = onlineVersion;
                                                            break;
                                                    }
                                                });
                                            }
                                            break;
                                        }
                                    }
                                    // The loop reaches index 4 only when all four parts are equal.
                                    // Together with isLocalNewer, this covers every case where no
                                    // update is offered, and a manual check then reports it.
                                    if (!readkey && (index == localNumbers.Length || isLocalNewer)) {
                                        action(delegate
                                        {
                                            MusicTag.Composer.ValueItemComp.PrepareAuthentication(MusicTagWinApp.Properties.Resources.ViewState());
                                        });
                                    }
                                    flag = true;
                                }
                            } catch (Exception ex) {
                                // Parse failures are only logged here. flag is still false, so the
                                // fallback message below also appears.
                                Console.WriteLine("checknewversion error:" + MusicTag.Composer.ValueItemComp.AssetAuthentication(ex));
                            }
                        }
                    }
                } catch (Exception exception) {
                    // A download failure shows an error even on a startup check. Setting flag
                    // keeps the fallback message from appearing as well.
                    flag = true;
                    action(delegate
                    {
                        MusicTag.Composer.ValueItemComp.MoveAuthentication(string.Format(MusicTagWinApp.Properties.Resources.InterruptBridge() + "(" + MusicTag.Composer.ValueItemComp.AssetAuthentication(exception) + ")", Setter.adapter));
                    });
                }
                if (!flag) {
                    action(delegate
                    {
                        MusicTag.Composer.ValueItemComp.MoveAuthentication(MusicTagWinApp.Properties.Resources.ExcludeInterceptor());
                    });
                }
            }
            // Runs in every path, whether the check was skipped, completed, or failed, but only
            // after any awaited download has finished.
            col();
        } 
    }
}
