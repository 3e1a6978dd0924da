/*
 * Runs an in-place update of the installed application on a background task. It reads "-v" and
 * "-processId" pairs from the command line and waits for the given process to exit. It then asks
 * the service for versions newer than the current one, downloads their fixes as zip payloads,
 * backs up the files each fix replaces, and copies the extracted files into the folder holding
 * this executable. On a RollbackException it restores the backup, writes a marker file, and
 * relaunches the application. On any other failure, or when there is nothing to apply, it shuts
 * down, and the temp folder is always deleted at the end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using Melsatix.Updater.Constants;
using Melsatix.Updater.Models;
using Melsatix.Updater.Properties;

namespace Melsatix.Updater
{
    public partial class MainWindow
    {
        /// <summary>
        /// Command-line options keyed by flag, filled once by FillArguments before any lookup.
        /// </summary>
        private Dictionary<string, string> arguments = new Dictionary<string, string>();
        public MainWindow()
        {
            InitializeComponent();
            // The work runs off the UI thread so the window stays responsive, which is why
            // Shutdown and StartMelsatixAndClose marshal back through the dispatcher.
            Task.Run(async () =>
            {
                string melsatixTempPath = Path.Combine(Path.GetTempPath(), Constants.Constants.Melsatix);
                string melsatixUpdaterTempPath = Path.Combine(melsatixTempPath, Constants.Constants.Updater);
                string melsatixUpdaterBackupPath = Path.Combine(melsatixUpdaterTempPath, "backup");
                // The install folder is wherever this updater's assembly lives, so fixes are
                // copied next to it.
                string melsatixInstallationPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string melsatixProgramDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Telbebex\Melsatix\");
                this.FillArguments();
                string processId = this.GetProcessId();
                // Waiting for the caller to exit lets the files it holds be overwritten. A bad id
                // or a process that has already exited throws, and that error is ignored so the
                // update still proceeds.
                if (!string.IsNullOrEmpty(processId))
                {
                    try
                    {
                        Process process = Process.GetProcessById(int.Parse(processId));
                        if (process != null)
                        {
                            process.WaitForExit();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                try
                {
                    string currentVersion = this.GetCurrentVersion();
                    if (string.IsNullOrEmpty(currentVersion))
                    {
                        this.Shutdown();
                        return;
                    }
                    List<string> versions = await this.GetAvailableVersions(currentVersion);
                    if (versions == null || versions.Count == 0)
                    {
                        this.Shutdown();
                        return;
                    }
                    List<BugFix> bugFixes = await this.GetBugFixes(versions);
                    if (bugFixes == null || bugFixes.Count == 0)
                    {
                        this.Shutdown();
                        return;
                    }
                    await this.ApplyBugFixes(bugFixes, melsatixUpdaterTempPath, melsatixInstallationPath, melsatixUpdaterBackupPath);
                    this.StartMelsatixAndClose(melsatixInstallationPath);
                }
                catch (RollbackException)
                {
                    this.Rollback(melsatixInstallationPath, melsatixUpdaterBackupPath, melsatixProgramDataPath);
                    this.StartMelsatixAndClose(melsatixInstallationPath);
                }
                catch (Exception)
                {
                    this.Shutdown();
                }
                finally
                {
                    // Deleting the whole Melsatix temp folder also removes the downloaded zips,
                    // extracted folders and any remaining backup. It runs after the relaunch or
                    // shutdown request has been issued.
                    this.CleanupTempDirectory(melsatixTempPath);
                }
            });
        }

        /// <summary>
        /// Treats arguments as flag/value pairs, so "-v 2.1 -processId 42" gives
        /// {"-v":"2.1","-processId":"42"}.
        /// </summary>
        private void FillArguments()
        {
            var args = Environment.GetCommandLineArgs();

            // Index 0 is the executable path, so pairing starts at 1.
            for (int i = 1; i < args.Length; i += 2)
            {
                this.arguments.Add(args[i], args[i + 1]);
            }
        }

        /// <summary>
        /// An empty result signals that no version was passed, and the caller then shuts down.
        /// </summary>
        private string GetCurrentVersion()
        {
            if (this.arguments.TryGetValue("-v", out string currentVersion))
            {
                return currentVersion;
            }

            return string.Empty;
        }

        private string GetProcessId()
        {
            if (this.arguments.TryGetValue("-processId", out string processId))
            {
                return processId;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns null on a non-success status so the caller treats it like an empty list and
        /// shuts down.
        /// </summary>
        private async Task<List<string>> GetAvailableVersions(string currentVersion)
        {
            using (HttpClient versionsHttpClient = new HttpClient())
            {
                versionsHttpClient.BaseAddress = new Uri(EndpointConstants.BaseUrl());

                var response = await versionsHttpClient.GetAsync(EndpointConstants.GetVersionsUrl(currentVersion));

                if (!response.IsSuccessStatusCode)
                {
                    return null;
                }

                return JsonConvert.DeserializeObject<List<string>>(await response.Content.ReadAsStringAsync());
            }
        }

        /// <summary>
        /// Fetches the fix payloads for all listed versions in one request. Each item's File
        /// arrives as base64 JSON, which Json.NET decodes into the byte array.
        /// </summary>
        private async Task<List<BugFix>> GetBugFixes(List<string> versions)
        {
            using (HttpClient httpClient = new HttpClient())
            {
                httpClient.BaseAddress = new Uri(EndpointConstants.BaseUrl());

                var response = await httpClient.GetAsync(EndpointConstants.GetBugFixesUrl(versions));

                if (!response.IsSuccessStatusCode)
                {
                    return null;
                }

                return JsonConvert.DeserializeObject<List<BugFix>>(await response.Content.ReadAsStringAsync());
            }
        }

        /// <summary>
        /// Processes fixes in list order. For each fix it writes the zip, extracts it to
        /// "&lt;FileName&gt;_unzipped", backs up the files it will replace, then overwrites them in
        /// the install folder. Any failure inside a fix, including one already raised as
        /// RollbackException, is rethrown as a new RollbackException.
        /// </summary>
        private async Task ApplyBugFixes(List<BugFix> bugFixes, string melsatixUpdaterTempPath, string destinationFolderPath, string melsatixUpdaterBackupPath)
        {
            if (!Directory.Exists(melsatixUpdaterTempPath))
            {
                Directory.CreateDirectory(melsatixUpdaterTempPath);
            }

            foreach (BugFix bugFix in bugFixes)
            {
                // Entries without a payload name are skipped rather than failing the update.
                if (bugFix != null && bugFix.FileName != null)
                {
                    try
                    {
                        string filePath = Path.Combine(melsatixUpdaterTempPath, bugFix.FileName);

                        File.WriteAllBytes(filePath, bugFix.File);

                        string unzippedFolderPath = Path.Combine(melsatixUpdaterTempPath, $"{bugFix.FileName}_unzipped");

                        FastZip fastZip = new FastZip();

                        fastZip.ExtractZip(filePath, unzippedFolderPath, null);

                        // Only top-level files of the extracted archive are listed, so files
                        // inside subfolders of the zip are not installed.
                        string[] filesInUnzipped = Directory.GetFiles(unzippedFolderPath);

                        // The backup must finish before any overwrite so that Rollback has the
                        // prior copies to restore.
                        BackupFiles(filesInUnzipped, destinationFolderPath, melsatixUpdaterBackupPath);

                        foreach (string file in filesInUnzipped)
                        {
                            try
                            {
                                string destinationFilePath = Path.Combine(destinationFolderPath, Path.GetFileName(file));
                                // A file still locked by a closing process can fail to copy, so
                                // each copy gets up to five attempts one second apart.
                                bool success = await Retry(() => File.Copy(file, destinationFilePath, true), 5, 1000);

                                if (!success)
                                {
                                    throw new RollbackException();
                                }
                            }
                            catch (Exception)
                            {
                                throw new RollbackException();
                            }
                        }

                        // The backup folder is cleared after each fix's files are in place. A
                        // later rollback therefore restores only the files backed up for the fix
                        // that failed.
                        if (Directory.Exists(melsatixUpdaterBackupPath))
                        {
                            Directory.Delete(melsatixUpdaterBackupPath, true);
                        }
                    }
                    catch (Exception)
                    {
                        throw new RollbackException();
                    }
                }
            }
        }

        /// <summary>
        /// Copies into the backup folder only the install files that the archive will replace.
        /// Files new to the installation have no prior copy and are not recorded.
        /// </summary>
        private void BackupFiles(IEnumerable<string> filePaths, string filesToArchiveFolderPath, string melsatixUpdaterArchivePath)
        {
            if (!Directory.Exists(melsatixUpdaterArchivePath))
            {
                Directory.CreateDirectory(melsatixUpdaterArchivePath);
            }

            foreach (var filePath in filePaths)
            {
                string fileName = Path.GetFileName(filePath);
                string sourceFilePath = Path.Combine(filesToArchiveFolderPath, fileName);

                if (File.Exists(sourceFilePath))
                {
                    File.Copy(sourceFilePath, Path.Combine(melsatixUpdaterArchivePath, fileName));
                }
            }
        }

        /// <summary>
        /// Copies every backed-up file back over the install folder and ignores failures on single
        /// files. If the backup folder is missing, GetFiles throws and the outer catch also skips
        /// writing the marker.
        /// </summary>
        private void Rollback(string installationFolderPath, string backupFolderPath, string melsatixProgramDataPath)
        {
            try
            {
                var filesInBackup = Directory.GetFiles(backupFolderPath);

                foreach (var file in filesInBackup)
                {
                    try
                    {
                        string fileName = Path.GetFileName(file);
                        string destinationFilePath = Path.Combine(installationFolderPath, fileName);
                        File.Copy(file, destinationFilePath, true);
                    }
                    catch (Exception)
                    {
                    }
                }

                // Writes a "disable_auto_update" marker under the common application data folder,
                // holding today's date as yyyy-MM-dd.
                File.WriteAllText(Path.Combine(melsatixProgramDataPath, "disable_auto_update"), DateTime.Now.ToString("yyyy-MM-dd"));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Launches the application from the install folder, then closes this window on the UI
        /// thread.
        /// </summary>
        private void StartMelsatixAndClose(string melsatixInstallationPath)
        {
            Process.Start(Path.Combine(melsatixInstallationPath, Constants.Constants.MelsatixExe));

            Application.Current.Dispatcher.Invoke(() =>
            {
                this.Close();
            });
        }

        private void CleanupTempDirectory(string melsatixTempPath)
        {
            try
            {
                if (Directory.Exists(melsatixTempPath))
                {
                    Directory.Delete(melsatixTempPath, true);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Runs the action until it succeeds or the attempts run out, waiting only between
        /// attempts. With the defaults of 5 attempts and 1000 ms, a persistent failure costs 4
        /// waits, about 4 seconds, and then returns false. Exceptions from the action are swallowed
        /// rather than rethrown.
        /// </summary>
        public static async Task<bool> Retry(Action action, int maxRetries = 5, int delayMilliseconds = 1000)
        {
            int attempt = 1;

            while (attempt <= maxRetries)
            {
                try
                {
                    action();
                    return true;
                }
                catch
                {
                }

                if (attempt < maxRetries)
                {
                    await Task.Delay(delayMilliseconds);
                }

                attempt++;
            }

            return false;
        }

        /// <summary>
        /// Application shutdown must run on the dispatcher thread because this is called from the
        /// background task.
        /// </summary>
        private void Shutdown()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                Application.Current.Shutdown();
            });
        }
    }
}
