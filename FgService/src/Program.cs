/*
 * Starts FgService under the service controller, or in the foreground when run from a console. In
 * console mode, RunConsole blocks until Ctrl+C calls StopConsole through the static _fg. Leaving
 * the using block then disposes the service, which runs the stop sequence again. Unhandled
 * exceptions from any thread are printed to the console.
 */
using System;
using System.ServiceProcess;
using System.Runtime.InteropServices;

namespace Obmemex.Fg.Service
{
  class Program
  {
    private static FgService _fg;

    [DllImport("Kernel32")]
    public static extern bool SetConsoleCtrlHandler(HandlerRoutine Handler, bool Add);

    public enum CtrlTypes
    {
      CTRL_C_EVENT = 0,
      CTRL_BREAK_EVENT,
      CTRL_CLOSE_EVENT,
      CTRL_LOGOFF_EVENT = 5,
      CTRL_SHUTDOWN_EVENT
    }

    private delegate bool EventHandler1(CtrlTypes sig);
    public delegate bool HandlerRoutine(CtrlTypes CtrlType);

    static void Main(string[] args)
    {
      AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

      // UserInteractive is false when the service control manager starts the process, so this
      // check chooses the mode.
      if (!Environment.UserInteractive)
      {
        ServiceBase.Run(new ServiceBase[] { new FgService(args) });
      }
      else
      {
        //
        // Console application
        //
        Console.WriteLine("Starting as console application.");
        try
        {
          Console.CancelKeyPress += new ConsoleCancelEventHandler(Console_CancelKeyPress);

          using (_fg = new FgService(args))
          {
            _fg.RunConsole(args);
          }
        }
        catch (Exception exc)
        {
          Console.WriteLine(exc.ToString());
        }
      }
    }

    private static void Console_CancelKeyPress(object sender, ConsoleCancelEventArgs e)
    {
      _fg.StopConsole();
    }

    private static void CurrentDomain_UnhandledException(object sender,
                                                         UnhandledExceptionEventArgs e)
    {
      Console.WriteLine(e.ToString());
    }

  }
}
