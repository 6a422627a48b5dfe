/*
 * Runs a desktop helper that shows a progress form, opens an app service connection back to its
 * own package and launches external programs on request. Main shows the form on the UI thread
 * while ThreadProc opens the connection on a second thread. Each incoming request carries one
 * JSON-encoded ThirdPartyApp whose Name picks a launcher in ExecuteCommand. Progress on the shared
 * LoadProgress.Current form rises through fixed steps: 20 on connect, 30 on receipt, 40 after
 * parsing, 90 after launch and 100 before exit. A "DONE" reply ends the whole process after a
 * short pause, so an instance serves one successful launch.
 */
using System;
using System.Linq;
using Windows.ApplicationModel;
using Windows.ApplicationModel.AppService;
using Windows.Foundation.Collections;
using Newtonsoft.Json;
using MelvanoModels;
using MelvanoTrestle.Apps;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using MelvanoTrestle;
using System.IO;

namespace BackgroundProcess
{
    /// <summary>
    /// Static helpers that share no state with Program.
    /// </summary>
    public class Linker
    {
        public static string TestLink()
        {
            return "SUCCESS";
        }
        /// <summary>
        /// Returns the folder path when the folder exists or was created, and the exception message
        /// otherwise, so a caller can tell success apart only by comparing the result with the path
        /// it passed.
        /// </summary>
        public static string CreateDataFolder(string FolderPath)
        {
            string status = string.Empty;

            try
            {
                if (!Directory.Exists(FolderPath))
                    Directory.CreateDirectory(FolderPath);
                status = FolderPath;
            }
            catch (Exception ex)
            {
                status = ex.Message;
            }

            return status;
        }


    }
    public class Program
    {
        /// <summary>
        /// Kept in a static field so the connection stays referenced after ThreadProc returns.
        /// </summary>
        private static AppServiceConnection connection = null;
        /// <summary>
        /// Holds the parameter of the latest request; each new request overwrites it.
        /// </summary>
        private static string _storage = "";

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool FreeConsole();

        static void Main(string[] args)
        {
            // Visual styles and text rendering must be set before the first form is created, or
            // SetCompatibleTextRenderingDefault throws.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var loadProgress = new LoadProgress();
            // Published through a static property so the request handler and the launcher classes
            // can report progress without a reference being passed.
            LoadProgress.Current = loadProgress;
            // The connection is opened on a separate thread because Application.Run below blocks
            // this thread in the form's message loop until the form closes.
            Thread thread = new Thread(ThreadProc);
            thread.Start();
            System.Windows.Forms.Application.Run(loadProgress);

            // Reached only after the progress form closes; Environment.Exit in the request handler
            // ends the process without returning here.
            WriteLog("*****************************");
            WriteLog("**** Melvano UWP Integrator - DEV MODE ****");
            WriteLog("*****************************");

        }

        static async void ThreadProc()
        {
            // Create Connection
            connection = new AppServiceConnection();
            // The service name and this package's own family name identify the provider; the
            // handler is attached before OpenAsync so no early request is missed.
            connection.AppServiceName = "CommunicationService";
            connection.PackageFamilyName = Package.Current.Id.FamilyName;
            connection.RequestReceived += Connection_RequestReceived;

            // Platform:UWP App Service Connector & Client
            // Package: Windows.ApplicationModel.AppService
            // Reference: https://docs.microsoft.com/en-gb/windows/uwp/launch-resume/how-to-create-and-consume-an-app-service

            // Open Connection
            AppServiceConnectionStatus status = await connection.OpenAsync();

            LoadProgress.Current.SetProgress(20);
            LoadProgress.Current.LogMessage("AppServiceConnectionStatus: " + Enum.GetName(typeof(AppServiceConnectionStatus),status));
            // Check Result
            switch (status)
            {
                // Only Success leaves the helper able to receive requests; the other listed
                // statuses are only logged, with no retry, and any unlisted status falls through
                // with nothing done.
                case AppServiceConnectionStatus.Success: // Connection established - Runs if connection successful
                    Console.ForegroundColor = ConsoleColor.Green;
                    WriteLog("Connection established - waiting for requests");
                    break;
                case AppServiceConnectionStatus.AppNotInstalled: // AppServiceProvider is not installed
                    Console.ForegroundColor = ConsoleColor.Red;
                    WriteLog("The app AppServicesProvider is not installed.");
                    break;
                case AppServiceConnectionStatus.AppUnavailable: // AppServiceProvider is not available
                    Console.ForegroundColor = ConsoleColor.Red;
                    WriteLog("The app AppServicesProvider is not available.");
                    break;
                case AppServiceConnectionStatus.AppServiceUnavailable: // AppServiceProvider is installed but does not provide the necessary App Service*
                    Console.ForegroundColor = ConsoleColor.Red;
                    WriteLog(string.Format("The app AppServicesProvider is installed but it does not provide the app service {0}.", connection.AppServiceName));
                    break;
                case AppServiceConnectionStatus.Unknown: // Unknown Error has occurred
                    Console.ForegroundColor = ConsoleColor.Red;
                    WriteLog("An unkown error occurred while we were trying to open an AppServiceConnection.");
                    break;
            }
        }

        /// <summary>
        /// Each request is handled synchronously inside this event, so the reply goes out only
        /// after the program has been started, and for the Generic, QuickSketch and Scribe
        /// launchers only after it exits.
        /// </summary>
        private static void Connection_RequestReceived(AppServiceConnection sender, AppServiceRequestReceivedEventArgs args)
        {
            // Called when a request has been received from the UWP Client
            try
            {
                // Get the Message - The UWP can only send ONE message at a time
                string command = args.Request.Message.First().Key;
                // Only the first key/value pair is read; an empty message makes First throw and a
                // null value makes ToString throw, and both end in the catch below without a
                // reply.
                string param = args.Request.Message.First().Value.ToString();
                _storage = param;
                Console.ForegroundColor = ConsoleColor.Cyan;

                LoadProgress.Current.SetProgress(30);
                WriteLog(String.Format("Received message '{0}' with value '{1}'",
                      command, param));

                // Specify message type
                if (command == "request")
                {
                    // Execute Command
                    ValueSet message = new ValueSet();
                    // Commands other than "request" are logged but get no reply at all.
                    string response = ExecuteCommand(param, "");
                    message.Add("response", response);

                    // Send a response to UWP
                    Console.ForegroundColor = ConsoleColor.White;

                    WriteLog(String.Format("Sending response: '{0}'", response));
                    // The send is not awaited; the empty Completed handler subscribes and ignores
                    // the outcome.
                    var task = args.Request.SendResponseAsync(message);
                    task.Completed += delegate { };
                    // On DONE the pause gives the reply time to reach the client before
                    // Environment.Exit ends this process and closes the form; an empty reply from
                    // an unknown Name keeps the helper running for further requests.
                    if (response == "DONE")
                    {
                        Thread.Sleep(900);
                        LoadProgress.Current.SetProgress(100);
                        Environment.Exit(0);
                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure, such as malformed JSON or a missing Parameter key, is shown on the
                // progress form and no reply is sent.
                LoadProgress.Current.LogMessage(ex.Message + "\n" + ex.StackTrace);
                WriteLog(ex.Message);
                WriteLog(ex.StackTrace);
            }
        }

        /// <summary>
        /// Maps a JSON ThirdPartyApp to a launcher and returns "DONE" once it has run, or an empty
        /// string when Name matches no case. Example:
        /// {"Name":"Generic","Parameter":{"AppDataPath":"C:\\Data","EXEPath":"C:\\Tools\\x.exe","Arguments":"-a"}}
        /// runs x.exe with -a from C:\Tools and returns DONE.
        /// </summary>
        private static string ExecuteCommand(string strcmd, string param)
        {
            string response = string.Empty;
            // The JSON literal null yields a null object, and reading Name then throws
            // NullReferenceException to the caller.
            ThirdPartyApp mychild = JsonConvert.DeserializeObject<ThirdPartyApp>(strcmd);
            LoadProgress.Current.SetProgress(40);
            LoadProgress.Current.LoadDetails(mychild);
            switch (mychild.Name)
            {
                case "Presenter":
                    {
                        LoadProgress.Current.SetProgress(50);
                        // The Parameter indexer throws KeyNotFoundException for a missing key,
                        // which skips the DONE reply.
                        RunPresenter(mychild.Parameter["ExecutablePath"], mychild.Parameter["PresentationPath"]);
                        LoadProgress.Current.SetProgress(90);
                        response = "DONE";
                        break;
                    }
                case "QuickSketch":
                    {
                        RunQuickSketch(mychild.Parameter["Path"], mychild.Parameter["ScreenSize"], mychild.Parameter["Icad"], mychild.Parameter["WorkingDirectory"]);
                        LoadProgress.Current.SetProgress(90);
                        response = "DONE";
                        break;
                    }
                case "Documents":
                    {
                        RunGenerateDocPreview(mychild.Parameter["ExePath"], mychild.Parameter["OutputPath"], mychild.Parameter["LayoutPath"], mychild.Parameter["DataPath"]);
                        LoadProgress.Current.SetProgress(90);
                        response = "DONE";
                        break;
                    }
                case "Scribe":
                    {
                        try
                        {
                            // Failures here are caught and logged together with this helper's own
                            // folder, and DONE is returned whether or not the launch succeeded.
                            ScribeApp mychildapp = new ScribeApp();
                            mychildapp.RunWithoutCredentials(mychild.Parameter["output"], mychild.Parameter["action"], mychild.Parameter["sketchName"]);
                            WriteLog("Calling Scribe Done");
                            LoadProgress.Current.SetProgress(90);
                        }
                        catch (Exception ex)
                        {
                            LoadProgress.Current.LogMessage("Scribe\n" + ex.Message + "\n" + ex.StackTrace + "\n ExePath:" + Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                            WriteLog(ex.Message + Environment.NewLine + ex.StackTrace);
                        }
                        LoadProgress.Current.SetProgress(90);
                        response = "DONE";
                        break;
                    }
                case "ScribeSync":
                    {

                        // Unlike the Scribe case, an exception here, such as one from creating the
                        // Logs folder, is not caught and reaches the request handler's catch.
                        var mychildapp = new ScribeApp();
                        mychildapp.SyncWithWaitForExitValue(mychild.Parameter["output"], mychild.Parameter["action"]);
                        LoadProgress.Current.SetProgress(90);
                        response = "DONE";
                        break;

                    }
                case "Generic":
                    {
                        try
                        {
                            GenericApp app = new GenericApp();
                            app.Run(mychild.Parameter["AppDataPath"], mychild.Parameter["EXEPath"], mychild.Parameter["Arguments"]);
                        }
                        catch (Exception ex)
                        {
                            LoadProgress.Current.LogMessage(ex.Message + "\n" + ex.StackTrace);
                            WriteLog(ex.Message);
                        }
                        LoadProgress.Current.SetProgress(90);
                        response = "DONE";
                        break;
                    }
                default:
                    break;



            }


            return response;
        }

        /// <summary>
        /// Starts the program maximized and returns once it is ready for input or after 5000 ms,
        /// whichever comes first, leaving it running; cmdParam is passed unchanged as the whole
        /// argument string.
        /// </summary>
        private static void RunPresenter(string presentationExePath, string cmdParam)
        {
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.EnableRaisingEvents = true;
            p.StartInfo.FileName = presentationExePath;
            WriteLog(cmdParam);
            p.StartInfo.Arguments = cmdParam;
            p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized;
            p.Start();
            p.WaitForInputIdle(5000);//Loading Presentation
        }

        private static void RunQuickSketch(string path, string screenSize, string icad, string workingDir)
        {

            // Exceptions are shown on the progress form and swallowed, so the QuickSketch case
            // still replies DONE.
            try
            {

                QuickSketch sketchApp = new QuickSketch();
                sketchApp.Run(path, screenSize, icad, workingDir);


            }
            catch (Exception ex)
            {
                LoadProgress.Current.LogMessage(ex.Message + "\n" + ex.StackTrace);
                WriteLog(ex.Message);
            }

        }
        private static void RunGenerateDocPreview(String ExePath, String OutputPath, string LayoutPath, string DataPath)
        {
            // Any exception Documents.Run throws is not caught here, so it prevents the DONE
            // reply.
            Documents.Run(ExePath, OutputPath, LayoutPath, DataPath);
        }

        private static void WriteLog(string Message)
        {
        }
    }
}
