/*
 * Runs a timed message-processing worker, either under the Windows service host or in the
 * foreground from a console. Both paths parse a "workdir" argument, then Run sets the current
 * directory and loads resources, config.xml and the file log in that order. It then sets up the
 * wrappers on a MessageProcess, starts timed processing and blocks on _stopWork. OnStop, which
 * StopConsole and Dispose also reach, finishes the process and sets that event, so Run returns.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using System.Reflection;
using System.IO;
using VELRALIX.Client.Wrappers;
using VELRALIX.Client.Resources;
using VELRALIX.Client.Settings;
using VELRALIX.Client.Processes;

namespace Obmemex.Fg.Service
{
  public partial class FgService : ServiceBase, IDisposable
  {
    private string _workDirectory;
    /// <summary>
    /// Run waits on this event and OnStop sets it; Run's using block disposes it after the wait, so
    /// it serves a single run.
    /// </summary>
    private ManualResetEvent _stopWork = new ManualResetEvent(false);
    /// <summary>
    /// Stays null until Run has loaded the resources, the config and the log.
    /// </summary>
    private MessageProcess _messageProcess;

    /// <summary>
    /// For "-workdir=C:\fg" every dash is stripped from the key, giving "workdir", and "C:\fg" is
    /// stored. Other keys are ignored, and a later workdir overrides an earlier one.
    /// </summary>
    private void ParseArgs(string[] args)
    {
      foreach (string arg in args)
      {
        string[] arg_type = SplitToken(arg);

        if (arg_type.Length == 2)
        {
          switch (arg_type[0].Replace("-", ""))
          {
            case "workdir":
              _workDirectory = arg_type[1];
              break;
          }
        }
      }
    }

    /// <summary>
    /// Splits at the first '=' only, so "a=b=c" gives "a" and "b=c". Without '=', a one-element
    /// array is returned, which ParseArgs skips.
    /// </summary>
    private string[] SplitToken(string param)
    {
      string key;
      string value;
      int n_pos = param.IndexOf('=');

      if (n_pos > -1)
      {
        key = param.Substring(0, n_pos);
        value = param.Substring(n_pos + 1);
        return new string[] { key, value };
      }

      return new string[1];
    }

    public FgService(string[] args)
    {
      this.CanStop = true;
      InitializeComponent();
      // With AutoLog off, the base class writes no start or stop entries of its own.
      AutoLog = false;

      if (!EventLog.SourceExists("Obmemex.FG.Service"))
      {
        EventLog.CreateEventSource("Obmemex.FG.Service",
                                   "Obmemex.FG.Service.Log");
      }
      evtLog.Source = "Obmemex.FG.Service";
    }

    public void Dispose()
    {
      this.OnStop();
    }

    protected override void OnStart(string[] args)
    {
      WriteLog("Start service signal received.");

      // The start parameters are replaced by the process command line. Its first element is the
      // executable path, which ParseArgs ignores unless it contains '='.
      args = System.Environment.GetCommandLineArgs();
      ParseArgs(args);

      // Run blocks until stop, so a separate thread lets OnStart return.
      Thread t = new Thread(Run);
      t.Start();
    }

    protected override void OnStop()
    {
      try
      {
        // Before Run has created the process there is nothing to finish, and the event set here
        // ends Run as soon as it gets to wait. After the event is disposed, this throws and the
        // empty catch absorbs it.
        _messageProcess?.Finish();
        _stopWork.Set();

        WriteLog("Stop service signal received.");
        Thread.Sleep(500);
      }
      catch (Exception)
      {
      }
    }

    public void StopConsole()
    {
      this.OnStop();
    }

    public void RunConsole(string[] args)
    {
      this.ParseArgs(args);
      // Runs on the caller's thread and returns only once StopConsole or Dispose sets the stop
      // event.
      Run();
    }

    public void Run()
    {
      evtLog.WriteEntry("Start working", EventLogEntryType.Information);

      try
      {
        // This check must come first, because the resource file, config.xml and the default log
        // folder are all relative to the working directory.
        if (string.IsNullOrWhiteSpace(_workDirectory))
        {
          Console.WriteLine("No '-workdir' parameter found");
          return;
        }

        // Set workDirectory
        Directory.SetCurrentDirectory(_workDirectory);

        // Initialize resources
        if (!ResourceProvider.Init(@"Resources\res_eng.resx"))
        {
          Console.WriteLine("Can't find 'Resources\\res_eng.resx'. Finishing work.", AppSettings.LogDir);
          return;
        }

        // Parse configurations
        bool bConfigResult = AppSettings.LoadSettings("config.xml");

        // Initialize log
        if (!LogWrapper.Init(!string.IsNullOrWhiteSpace(AppSettings.LogDir) ? AppSettings.LogDir : @".\log"))
        {
          Console.WriteLine("Can't create log file at {0}. Finishing work.", AppSettings.LogDir);
          return;
        }

        // Anything before this line goes only to the console or the event log, since WriteLog
        // drops messages until LogWrapper is set up.
        WriteLog("*************");
        WriteLog("Start working");

        if (bConfigResult)
          WriteLog(VELRALIX.Client.Resources.ResourceProvider.GetString("CONFIGLOADSUCCESS"));
        else
        {
          WriteLog(VELRALIX.Client.Resources.ResourceProvider.GetString("CONFIGLOADFAIL"));
          return;
        }

        if (Environment.UserInteractive)
        {
          Console.Title = string.Format("FG.Service {0} - {1}",
                                        Assembly.GetExecutingAssembly().GetName().Version,
                                        AppSettings.ClientName);
        }

        // ProcessingInfoReceived is static, so its messages are routed into this instance's log.
        _messageProcess = new MessageProcess();
        MessageProcess.ProcessingInfoReceived += WriteLog;

        // Process wrappers initialization
        if (!InitWrappers())
        {
          LogWrapper.WriteLog("Can't initialize process");

          _messageProcess.StopAutomaticProcessing();
          _messageProcess.Finish();

          return;
        }

        // Process will run automatically on time
        using (_stopWork)
        {
          // The interval setting is multiplied by 1000, so a value of 30 is passed as 30000.
          _messageProcess.StartAutomaticProcessing(AppSettings.TimerInterval * 1000);
          _stopWork.WaitOne(); // blocks until stop is signalled
        }

        _messageProcess.Finish();

        WriteLog("Finish work");
        evtLog.WriteEntry("Stop working");
      }
      catch (Exception exc)
      {
        // A failure anywhere in setup or processing ends Run after it is reported; nothing
        // restarts the work.
        Console.WriteLine("Unhandled error!\n {0}", exc.Message);
        evtLog.WriteEntry(exc.ToString(), EventLogEntryType.Error);
      }
    }

    private bool InitWrappers()
    {
      // Existing wrappers are released before new ones are initialised from newly constructed
      // settings objects.
      _messageProcess.DeInitWrapper(WrapperType.Signature);
      _messageProcess.DeInitWrapper(WrapperType.WebService);

      WebServiceSettings ws = new WebServiceSettings();
      SignatureSettings signatureSettings = new SignatureSettings();

      return _messageProcess.InitWrappersWithParameters(ws, signatureSettings);
    }

    private void WriteLog(string sLogData)
    {
      if (LogWrapper.IsInited)
        LogWrapper.WriteLog(sLogData);
    }
  }
}
