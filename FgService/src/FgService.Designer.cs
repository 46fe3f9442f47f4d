namespace Obmemex.Fg.Service
{
  partial class FgService
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private System.Diagnostics.EventLog evtLog;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.evtLog = new System.Diagnostics.EventLog();
      ((System.ComponentModel.ISupportInitialize)(this.evtLog)).BeginInit();
      this.ServiceName = "Service1";
      ((System.ComponentModel.ISupportInitialize)(this.evtLog)).EndInit();
    }
  }
}
