/*
 * Collects file paths from a mixed sequence of folder-setting objects and plain path strings into
 * a list, walking the disk on a background task while a progress window offers Cancel and Close
 * buttons. Folder settings are listed with or without subfolders. A string naming a folder is
 * searched with subfolders, and any other string is treated as one file. A path is added only when
 * its lowercased form ends with one of the keys of codeField. The first exception, or a Cancel
 * click, ends the walk early. Any error is shown on the form's thread, and the form is closed
 * after a final message and a one-second wait.
 */
using CommonUtility;
using Fk.Converters;
using MusicTag.Consumers;
using MusicTag.DbObject;
using MusicTag.ListViewSort;
using MusicTag.Manager;
using MusicTag.WinForm;
using MusicTagWinApp;
using MusicTagWinApp.Config;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Stubs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MusicTagWinApp.Instances
{
    internal partial class StateFieldInstance : Form
    {
        /// <summary>
        /// Being async void, this returns to the caller at the first await, and the caller cannot
        /// await it or catch its exceptions.
        /// </summary>
        private async void SearchFiles(MerchantSystemContainer frmProgress, IEnumerable<object> anyFileInfos)
        {
            // Shared by the Cancel handler and the background loops. The token is not passed to
            // Task.Run, so cancellation takes effect only at the explicit checks below.
            CancellationTokenSource cancellation = new CancellationTokenSource();
            // Matches are appended straight to this existing list, which is not cleared here, so
            // entries already in it are kept.
            List<string> files = InstanceSystemContainer.account._RulesSystem;
            // Stays empty on success; the first caught exception writes its message here and ends
            // the whole search.
            string error = string.Empty;
            MerchantSystemContainer.SchemaRegistryBridge eventArgs = new MerchantSystemContainer.SchemaRegistryBridge("Cancel");
            eventArgs.Clicked += delegate
            {
                if (!cancellation.IsCancellationRequested)
                {
                    cancellation.Cancel();
                }
            };
            frmProgress.InfoSchemaRegistry(eventArgs);
            MerchantSystemContainer.SchemaRegistryBridge eventArgs2 = new MerchantSystemContainer.SchemaRegistryBridge("Close");
            eventArgs2.Clicked += delegate
            {
                frmProgress.SearchSystem(Properties.Resources.PostMap());
            };
            frmProgress.InfoSchemaRegistry(eventArgs2);
            // Reports the start of the search with a progress value of 0.
            await wzOfferField._MethodSystem.Produce("Searching file create date ...", 0f);
            await Task.Run(() =>
            {
                // Returns false only when cancellation is seen, and true otherwise, whether or not
                // the path matched. The break stops a path from being added once per matching key.
                // Keys are compared as they are, so a key with capitals never matches the
                // lowercased path.
                Func<string, bool> addFile = delegate (string path)
                {
                    foreach (string extension in codeField.Keys)
                    {
                        if (cancellation.IsCancellationRequested)
                        {
                            return false;
                        }
                        if (path.ToLower().EndsWith(extension))
                        {
                            files.Add(path);
                            break;
                        }
                    }
                    return true;
                };
                // EnumerateFiles yields lazily, so errors such as a folder that cannot be read
                // surface during the loop and reach the caller's catch.
                Func<ListViewFileSettingFileInfo, bool> addDir = delegate (ListViewFileSettingFileInfo info)
                {
                    foreach (string file in Directory.EnumerateFiles(info.DirPath, "*.*", info.IncludeSubDir ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                    {
                        if (cancellation.IsCancellationRequested)
                        {
                            return false;
                        }
                        if (!addFile(file))
                        {
                            return false;
                        }
                    }
                    return true;
                };
                foreach (object item in anyFileInfos)
                {
                    if (cancellation.IsCancellationRequested)
                    {
                        return;
                    }
                    // A setting whose folder does not exist is skipped without an error; continue
                    // prevents the string check below from running.
                    if (item is ListViewFileSettingFileInfo)
                    {
                        ListViewFileSettingFileInfo info = item as ListViewFileSettingFileInfo;
                        try
                        {
                            if (Directory.Exists(info.DirPath) && !addDir(info))
                            {
                                return;
                            }
                            continue;
                        }
                        catch (Exception ex)
                        {
                            error = "Open folder " + info.DirPath + " fail: " + DatabaseMapper.SearchContainer(ex);
                            return;
                        }
                    }
                    // A string that is not a folder goes to addFile without an existence check, so
                    // a missing file with a matching extension is still added.
                    if (item is string)
                    {
                        string path = item as string;
                        try
                        {
                            if (Directory.Exists(path))
                            {
                                ListViewFileSettingFileInfo info = new ListViewFileSettingFileInfo()
                                {
                                    DirPath = path,
                                    IncludeSubDir = true
                                };
                                if (!addDir(info))
                                {
                                    return;
                                }
                            }
                            else if (!addFile(path))
                            {
                                return;
                            }
                        }
                        catch (Exception ex)
                        {
                            error = path + ": " + DatabaseMapper.SearchContainer(ex);
                            return;
                        }
                    }
                }
            });
            // The error is shown through Invoke so the message runs on the progress form's thread.
            if (!string.IsNullOrEmpty(error))
            {
                frmProgress.Invoke((Action)delegate
                {
                    DatabaseMapper.ReflectContainer(error);
                });
            }
            // Reports completion even after a cancel or an error, then waits one second before
            // closing the progress form.
            await wzOfferField._MethodSystem.Produce("Searched.", 0f);
            await Task.Delay(1000);
            frmProgress.Invoke((Action)frmProgress.Close);
        }
    }
}
