using MusicTag;
using MusicTag.Readers;
using MusicTagWinApp.Instances;
using MusicTagWinApp.Properties;
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace MusicTag.Services
{
    /// <summary>
    /// Holds no state of its own; results depend only on assembly attributes, the fetched page and
    /// Settings.Default.
    /// </summary>
    static class AccountGlobalService
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReadToken()
        {
            return GetAssemblyVersion(Assembly.GetExecutingAssembly().GetName()).ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string RestartToken()
        {
            // Each metadata getter below returns an empty string when the attribute is absent
            // instead of throwing.
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            if (attributes.Length == 0)
            {
                return "";
            }
            return ((AssemblyDescriptionAttribute)attributes[0]).Description;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ManageToken()
        {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
            if (attributes.Length == 0)
            {
                return "";
            }
            return ((AssemblyProductAttribute)attributes[0]).Product;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MapToken()
        {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            if (attributes.Length == 0)
            {
                return "";
            }
            return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string WriteToken()
        {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
            if (attributes.Length == 0)
            {
                return "";
            }
            return ((AssemblyCompanyAttribute)attributes[0]).Company;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string InitToken()
        {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
            if (attributes.Length == 0)
            {
                return "";
            }
            return ((AssemblyFileVersionAttribute)attributes[0]).Version;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAssemblyVersion(object a)
        {
            return ((AssemblyName)a).Version;
        }

        // The version page; the WebBaseUrl setting points it elsewhere (MusicTagWinApp.Web.WebSearcher.Url).
        public static string server => MusicTagWinApp.Web.WebSearcher.Url("https://updates.example/musictag/version.html");
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async void ConcatToken(bool ignorevalue, Action pred)
        {
            var isStartup = ignorevalue;
            // A manual check (ignorevalue false) always runs; a startup check runs only when
            // CheckForUpdatesOnStartup is enabled. Either way pred still runs afterwards.
            if (!isStartup || isStartup && Settings.Default.CheckForUpdatesOnStartup)
            {
                // Stays false when the page has no version line, the version is not four parts or
                // parsing fails; the fallback message at the end covers those cases.
                var updateFalgOk = false;
                // Each callback runs on a new thread, so a modal dialog does not hold up this
                // method or the callback at the end.
                Action<System.Threading.ThreadStart> show = (prompt) => { new System.Threading.Thread(prompt).Start(); };
                try
                {
                    using (var client = new HttpClient())
                    {
                        client.Timeout = TimeSpan.FromSeconds(60);
                        client.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (Windows NT 6.3; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/68.0.3440.106 Safari/537.36");
                        var page = await client.GetStringAsync(server);
                        // Captures everything after the label inside the paragraph; the greedy
                        // group is trimmed below.
                        var match = Regex.Match(page, "<p>当前版本：(.+)</p>");
                        if (match.Success)
                        {
                            try
                            {
                                var newVersion = match.Groups[1].Value.Trim();
                                var newVersions = newVersion.Split('.');
                                var myVersions = AccountGlobalService.InitToken().Split('.');
                                // Only four-part versions on both sides are compared; anything
                                // else leaves the flag false.
                                if (myVersions.Length == 4 && newVersions.Length == 4)
                                {
                                    var parser = new VersionParts();
                                    parser.newParts = new int[4];
                                    parser.currentParts = new int[4];
                                    // index is reset before each fill because AddNewPart and
                                    // AddCurrentPart advance it on every call.
                                    parser.index = 0;
                                    InstanceObject.SetMapper(newVersions, parser.AddNewPart);
                                    parser.index = 0;
                                    InstanceObject.SetMapper(myVersions, parser.AddCurrentPart);
                                    var bigger = false;
                                    parser.index = 0;
                                    while (parser.index < parser.currentParts.Length)
                                    {
                                        if (parser.currentParts[parser.index] > parser.newParts[parser.index])
                                        {
                                            bigger = true;
                                            break;
                                        }
                                        else if (parser.currentParts[parser.index] < parser.newParts[parser.index])
                                        {
                                            // A newer version the user has already answered is
                                            // skipped silently.
                                            if (newVersion == Settings.Default.IgnoreCheckSpecAppVersion)
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                var updatePrompt = new UpdatePrompt();
                                                updatePrompt.newVersion = newVersion;
                                                show(updatePrompt.AskForUpdate);
                                            }
                                            break;
                                        }
                                        parser.index++;
                                    }
                                    // index reaches 4 only when all parts are equal. On a manual
                                    // check, both "equal" and "current is newer" show the message;
                                    // startup checks stay silent.
                                    if (!isStartup && (parser.index == parser.currentParts.Length || bigger))
                                    {
                                        show(() =>
                                        {
                                            DatabaseMapper.RestartContainer(Resources.VisitDecorator());
                                        });
                                    }
                                    updateFalgOk = true;
                                }
                            }
                            catch (Exception e)
                            {
                                // A FormatException or OverflowException from int.Parse lands here
                                // and is only logged, leaving the flag false.
                                Console.WriteLine("checknewversion error:" + DatabaseMapper.SearchContainer(e));
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Network, timeout and HTTP failures reach this handler. Setting the flag
                    // suppresses the fallback message, so only the error dialog is shown.
                    var checkFailure = new CheckFailure();
                    var checkError = e;
                    checkFailure.error = checkError;
                    updateFalgOk = true;
                    show(checkFailure.ShowError);
                }
                if (!updateFalgOk)
                {
                    show(() =>
                    {
                        DatabaseMapper.ReflectContainer(Resources.PatchDic());
                    });
                }
            }
            // Runs once the check ends, or at once when it is skipped; dialogs started above may
            // still be open.
            pred();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileNameWithoutExtension(object a)
        {
            return Path.GetFileNameWithoutExtension((string)a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTitle(object a)
        {
            return ((AssemblyTitleAttribute)a).Title;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MoveToken()
        {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            if (attributes.Length > 0)
            {
                AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                if (titleAttribute.Title != "")
                {
                    return (string)GetTitle(titleAttribute);
                }
            }
            // Used when the title attribute is missing or empty; with a CodeBase ending in
            // "MusicTag.exe" this gives "MusicTag".
            return (string)GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
        }

        /// <summary>
        /// Carries the found version string to the prompt thread.
        /// </summary>
        private sealed class UpdatePrompt
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void AskForUpdate()
            {
                // The prompt text is the resource format with {0} as the new version and {1} as
                // the page address.
                DialogResult result = DatabaseMapper.MapContainer(string.Format((string)GetPromptFormat(), newVersion, AccountGlobalService.server));
                if (result == DialogResult.Yes)
                {
                    // Yes opens the page and No does not; both record the version as answered. Any
                    // other result leaves the setting alone, so the prompt returns on the next
                    // check.
                    Process.Start(AccountGlobalService.server);
                    Settings.Default.IgnoreCheckSpecAppVersion = newVersion;
                }
                else if (result == DialogResult.No)
                {
                    Settings.Default.IgnoreCheckSpecAppVersion = newVersion;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetPromptFormat()
            {
                return Resources.MoveDic();
            }

            public string newVersion;
        }

        /// <summary>
        /// Shared by the two fill passes and the comparison loop; both arrays must hold four slots
        /// before filling.
        /// </summary>
        private sealed class VersionParts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void AddNewPart(string v)
            {
                // Throws IndexOutOfRangeException past four parts; the caller guarantees exactly
                // four.
                newParts[index++] = int.Parse(v);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void AddCurrentPart(string last)
            {
                currentParts[index++] = ParsePart(last);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int ParsePart(object a)
            {
                // Throws on non-numeric parts, such as "beta", or on values beyond int range.
                return int.Parse((string)a);
            }

            public int[] newParts;
            /// <summary>
            /// Next slot to fill while parsing; the comparison loop in ConcatToken reuses it as its
            /// counter.
            /// </summary>
            public int index;
            public int[] currentParts;
        }

        private sealed class CheckFailure
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ShowError()
            {
                // Appends the exception text in parentheses after the formatted message, which
                // includes the page address.
                DatabaseMapper.ReflectContainer(string.Format(Resources.CustomizeMap(), AccountGlobalService.server) + "(" + DatabaseMapper.SearchContainer(error) + ")");
            }

            public Exception error;
        }
    }
}
