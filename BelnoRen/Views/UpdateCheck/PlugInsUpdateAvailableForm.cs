/*
 * Shows a top-most notice listing plug-ins that report a newer version, and remembers what the
 * user has already seen. NotifyPlugInUpdates merges the given plug-in list into a static
 * PlugInInfo_Persistable, which is loaded from PlugInData.xml when the class is first used. It
 * then decides whether to protest and opens the form without blocking. The form's Load handler
 * reads the same shared data to fill its list. The static FormClosed handler records the user's
 * choice, stamps the time and writes the data back, while m_FormIsOpen keeps a second window from
 * opening in between.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Configuration;
using System.IO;
using Valreren.Framework.Business.Interfaces;
using ValrerenTimeHandling;

namespace BelnoRen.Views.UpdateCheck
{
  /// <summary>
  /// Shown non-modally by NotifyPlugInUpdates; its two radio-button properties are read by
  /// f_FormClosed after the user closes it.
  /// </summary>
  public class PlugInsUpdateAvailableForm : ValrerenForm
  {
    private System.Windows.Forms.Button but_Close;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ListBox lb_Updates;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.RadioButton rb_RemindTomorrow;
    private System.Windows.Forms.RadioButton rb_DontShowAgain;
    private System.ComponentModel.IContainer components = null;

    public PlugInsUpdateAvailableForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Reads the static m_MyData, so it lists the values stored by the NotifyPlugInUpdates call
    /// that opened the form.
    /// </summary>
    private void PlugInsUpdateAvailableForm_Load(object sender, EventArgs e)
    {
      lb_Updates.Items.Clear();
      // Lists every plug-in with a newer version, including disregarded ones. Clearing first
      // removes the sample items set in the designer.
      foreach (PlugInInfo p in m_MyData.PlugIns.Values)
        if (p.NextVersion > p.CurrentVersion)
        {
          // A plug-in named Foo with NextVersion 2.1 appears as "Foo (vers. 2.1)".
          lb_Updates.Items.Add(p.Name + " (vers. " + p.NextVersion.ToString() + ")");
        }
    }

    /// <summary>
    /// True while the first radio button is checked, which is the designer default. Both buttons
    /// share one container, so at most one of the two properties is true.
    /// </summary>
    public Boolean RemindTomorrow
    {
      get
      {
        return rb_RemindTomorrow.Checked;
      }
    }

    /// <summary>
    /// Read by f_FormClosed to decide whether each plug-in's current NextVersion is stored as its
    /// DontShowAgain value.
    /// </summary>
    public Boolean DontShowAgain
    {
      get
      {
        return rb_DontShowAgain.Checked;
      }
    }

    /// <summary>
    /// Shared by every call and by the form itself; the initializer reads the file before the class
    /// is first used.
    /// </summary>
    private static PlugInInfo_Persistable m_MyData = PlugInInfo_Persistable.Load();
    /// <summary>
    /// Stops a second window from opening; it is cleared only in f_FormClosed.
    /// </summary>
    private static Boolean m_FormIsOpen = false;
    /// <summary>
    /// One day by default.
    /// </summary>
    private static TimeSpan m_ShowAgainAfter = new TimeSpan(1, 0, 0, 0);
    /// <summary>
    /// Refreshes the stored data from the reporting plug-ins, then shows the form if needed. It
    /// creates a form, so it must run on the thread that owns the message loop.
    /// </summary>
    public static void NotifyPlugInUpdates(List<IWebServiceClient> plugIns)
    {
      // While a window is open, the call returns before touching the stored data.
      if (m_FormIsOpen)
        return;

      //---------------------
      //
      //	First securing repository-based version information
      //

      var plugInsSet = new Dictionary<string, IWebServiceClient>();

      foreach (IWebServiceClient plugInEntry in plugIns)
      {
        // If two plug-ins share a name, the last one wins.
        plugInsSet[plugInEntry.Name] = plugInEntry;

        if (!m_MyData.PlugIns.ContainsKey(plugInEntry.Name))
          m_MyData.PlugIns[plugInEntry.Name] = new PlugInInfo() { Name = plugInEntry.Name };

        var pi = m_MyData.PlugIns[plugInEntry.Name];

        // These three values are replaced on every call, while DontShowAgain and LastVersionShown
        // keep their stored values.
        pi.CurrentVersion = plugInEntry.CurrentVersion;
        pi.Disregarded = plugInEntry.Disregarded;
        pi.NextVersion = plugInEntry.NextVersion;
      }

      // Stored plug-ins missing from the current list are dropped. Keys are collected first
      // because removing from a dictionary while enumerating it throws.
      var toRemove = new List<string>();
      foreach (var plugInEntry in m_MyData.PlugIns)
      {
        if (!plugInsSet.ContainsKey(plugInEntry.Key))
          toRemove.Add(plugInEntry.Key);
      }
      foreach (var rm in toRemove)
        m_MyData.PlugIns.Remove(rm);

      //
      //---------------------

      //---------------------
      //
      //	Deciding whether to protest
      //

      bool updatesAvailable = false;
      bool updatesNotYetSeen = false;

      foreach (PlugInInfo plugInInfoEntry in m_MyData.PlugIns.Values)
      {
        if ((plugInInfoEntry.CurrentVersion != null) && (plugInInfoEntry.NextVersion != null))
        {
          // Disregarded versions and the version the user chose not to see again do not count as
          // available updates.
          updatesAvailable |= (plugInInfoEntry.NextVersion > plugInInfoEntry.CurrentVersion) && (!plugInInfoEntry.Disregarded)
              && (!plugInInfoEntry.NextVersion.Equals(plugInInfoEntry.DontShowAgain));
          // Ignores DontShowAgain, so a NextVersion newer than the last one shown opens the form
          // at once. With DontShowAgain and LastVersionShown at 2.1, a new 2.2 shows it
          // immediately.
          updatesNotYetSeen |= (plugInInfoEntry.NextVersion > plugInInfoEntry.CurrentVersion) && (!plugInInfoEntry.Disregarded)
            && (plugInInfoEntry.NextVersion > plugInInfoEntry.LastVersionShown);
        }
      }

			// Test setting, compared ignoring case and surrounding spaces. It shortens the
			// interval to five seconds, and because the field is static it stays shortened for the
			// rest of the process.
			if ( ( ConfigurationManager.AppSettings.Get( "PlugInUpdateTest" ) ?? "" ).ToUpper().Trim() == "TRUE" ) m_ShowAgainAfter=new TimeSpan( 0, 0, 5 );
			
			// LastDisplayed_UTC is DateTime.MinValue when nothing was stored, so this is true the
			// first time. After a display at 10:00 UTC, the next reminder with the one-day
			// interval comes after 10:00 the following day.
			bool punctually = ValrerenTime.UtcNow > ( m_MyData.LastDisplayed_UTC + m_ShowAgainAfter );

      // Suppose NextVersion 2.1 was already shown and the form closed five hours ago. Then
      // updatesNotYetSeen and punctually are both false, so no form opens.
      bool protest = updatesNotYetSeen || ( updatesAvailable && punctually );

      if (protest)
      {
        // Set before Show, so a call that arrives while the form is showing returns at once.
        m_FormIsOpen = true;

        Form f = new PlugInsUpdateAvailableForm();
        f.Show();
        // The handler is static and is detached again inside f_FormClosed.
        f.FormClosed += new FormClosedEventHandler(f_FormClosed);
      }
    }

    /// <summary>
    /// Runs however the form is closed, whether by the Close button, the Enter key or the title
    /// bar.
    /// </summary>
    static void f_FormClosed(object sender, FormClosedEventArgs e)
    {
      //---------------------
      //
      //	Remembering user choice
      //

      PlugInsUpdateAvailableForm f = (PlugInsUpdateAvailableForm)sender;
      f.FormClosed -=new FormClosedEventHandler(f_FormClosed);
      foreach (PlugInInfo plugInInfoEntry in m_MyData.PlugIns.Values)
      {
        // Plug-ins that reported no next version keep their stored choices unchanged.
        if (plugInInfoEntry.NextVersion == null)
          continue;

        // Records each plug-in's NextVersion when it reports one, even for plug-ins with no
        // update. The other option changes nothing here; only the one-day interval delays the
        // next showing.
        if (f.DontShowAgain)
          plugInInfoEntry.DontShowAgain = plugInInfoEntry.NextVersion;

        // Marks every version as seen, so updatesNotYetSeen stays false until a newer NextVersion
        // appears.
        plugInInfoEntry.LastVersionShown = plugInInfoEntry.NextVersion;
      }

      // The interval counts from closing, not from opening. A form opened at 09:00 and closed at
      // 09:30 can show again after 09:30 the next day.
      m_MyData.LastDisplayed_UTC =ValrerenTime.UtcNow;
      // Exceptions from Persist are not caught here.
      PlugInInfo_Persistable.Persist(m_MyData);

      m_FormIsOpen = false;

      //
      //---------------------
    }

    /// <summary>
    /// The button is also the AcceptButton, so Enter triggers it. Its DialogResult has no effect on
    /// how this non-modal form closes.
    /// </summary>
    private void but_Close_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. The list's sample entries are replaced in the Load handler.
    /// </summary>
    private void InitializeComponent()
    {
      this.but_Close = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.lb_Updates = new System.Windows.Forms.ListBox();
      this.label2 = new System.Windows.Forms.Label();
      this.rb_RemindTomorrow = new System.Windows.Forms.RadioButton();
      this.rb_DontShowAgain = new System.Windows.Forms.RadioButton();
      this.SuspendLayout();
      // 
      // but_Close
      // 
      this.but_Close.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.but_Close.Location = new System.Drawing.Point(97, 287);
      this.but_Close.Name = "but_Close";
      this.but_Close.Size = new System.Drawing.Size(75, 23);
      this.but_Close.TabIndex = 0;
      this.but_Close.Text = "Close";
      this.but_Close.UseVisualStyleBackColor = true;
      this.but_Close.Click += new System.EventHandler(this.but_Close_Click);
      // 
      // label1
      // 
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label1.Location = new System.Drawing.Point(23, 19);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(223, 43);
      this.label1.TabIndex = 1;
      this.label1.Text = "VALREREN has found updates available for the following plug-ins:";
      // 
      // lb_Updates
      // 
      this.lb_Updates.FormattingEnabled = true;
      this.lb_Updates.HorizontalScrollbar = true;
      this.lb_Updates.Items.AddRange(new object[] {
            "ICS Interface",
            "GALDALOR Interface",
            "Navis Interface",
            "ICMS Interface",
            "SomeOtherInterface"});
      this.lb_Updates.Location = new System.Drawing.Point(26, 65);
      this.lb_Updates.Name = "lb_Updates";
      this.lb_Updates.SelectionMode = System.Windows.Forms.SelectionMode.None;
      this.lb_Updates.Size = new System.Drawing.Size(220, 95);
      this.lb_Updates.TabIndex = 2;
      // 
      // label2
      // 
      this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label2.Location = new System.Drawing.Point(23, 173);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(223, 51);
      this.label2.TabIndex = 3;
      this.label2.Text = "Please turn to the \"Valreren Manager\" application (running on the server PC) in order to download or disregard the updates.";
      // 
      // rb_RemindTomorrow
      // 
      this.rb_RemindTomorrow.AutoSize = true;
      this.rb_RemindTomorrow.Checked = true;
      this.rb_RemindTomorrow.Location = new System.Drawing.Point(52, 233);
      this.rb_RemindTomorrow.Name = "rb_RemindTomorrow";
      this.rb_RemindTomorrow.Size = new System.Drawing.Size(124, 17);
      this.rb_RemindTomorrow.TabIndex = 4;
      this.rb_RemindTomorrow.TabStop = true;
      this.rb_RemindTomorrow.Text = "Remind me tomorrow";
      this.rb_RemindTomorrow.UseVisualStyleBackColor = true;
      // 
      // rb_DontShowAgain
      // 
      this.rb_DontShowAgain.AutoSize = true;
      this.rb_DontShowAgain.Location = new System.Drawing.Point(52, 254);
      this.rb_DontShowAgain.Name = "rb_DontShowAgain";
      this.rb_DontShowAgain.Size = new System.Drawing.Size(171, 17);
      this.rb_DontShowAgain.TabIndex = 5;
      this.rb_DontShowAgain.Text = "Don't show this message again";
      this.rb_DontShowAgain.UseVisualStyleBackColor = true;
      // 
      // PlugInsUpdateAvailableForm
      // 
      this.AcceptButton = this.but_Close;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(271, 322);
      this.Controls.Add(this.rb_DontShowAgain);
      this.Controls.Add(this.rb_RemindTomorrow);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.lb_Updates);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.but_Close);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PlugInsUpdateAvailableForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "* Updates available *";
      this.TopMost = true;
      this.Load += new System.EventHandler(this.PlugInsUpdateAvailableForm_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }

  /// <summary>
  /// A per-plug-in record. The Version properties are marked XmlIgnore, and their AsString partners
  /// carry them into and out of XML.
  /// </summary>
  [Serializable]
  public class PlugInInfo
  {
    public PlugInInfo()
    {
      m_DontShowAgain = new Version(0, 0, 0, 0);
      m_CurrentVersion = new Version(0, 0, 0, 0);
      m_Disregarded = false;
      m_Name = "<No name>";
      m_NextVersion = new Version(0, 0, 0, 0);
      m_LastVersionShown = new Version(0, 0, 0, 0);
    }

    private String m_Name;
    public String Name
    {
      get
      {
        return this.m_Name;
      }
      set
      {
        this.m_Name = value;
      }
    }

    private Version m_CurrentVersion;
    /// <summary>
    /// Versions are written through the AsString properties. A malformed stored string makes new
    /// Version throw, and Load then falls back to empty data.
    /// </summary>
    [XmlIgnore]
    public Version CurrentVersion
    {
      get
      {
        return this.m_CurrentVersion;
      }
      set
      {
        this.m_CurrentVersion = value;
      }
    }

    /// <summary>
    /// Returns null only when the plug-in reported a null version. XmlSerializer then leaves the
    /// element out, and the constructor default applies on load.
    /// </summary>
    public String CurrentVersionAsString
    {
      get
      {
        return this.CurrentVersion == null ? null : this.CurrentVersion.ToString();
      }
      set
      {
        // The string "2.1.3" parses to Major 2, Minor 1, Build 3 and Revision -1.
        this.CurrentVersion = new Version(value);
      }
    }

    /// <summary>
    /// Holds the NextVersion that was current when the form last closed, even for plug-ins with no
    /// update.
    /// </summary>
    private Version m_LastVersionShown;
    [XmlIgnore]
    public Version LastVersionShown
    {
      get
      {
        return this.m_LastVersionShown;
      }
      set
      {
        this.m_LastVersionShown = value;
      }
    }

    public String LastVersionShownAsString
    {
      get
      {
        return this.LastVersionShown == null ? null : this.LastVersionShown.ToString();
      }
      set
      {
        this.LastVersionShown = new Version(value);
      }
    }

    private Version m_NextVersion;
    [XmlIgnore]
    public Version NextVersion
    {
      get
      {
        return this.m_NextVersion;
      }
      set
      {
        this.m_NextVersion = value;
      }
    }

    public String NextVersionAsString
    {
      get
      {
        return this.NextVersion == null ? null : this.NextVersion.ToString();
      }
      set
      {
        this.NextVersion = new Version(value);
      }
    }

    /// <summary>
    /// Copied from the plug-in on each call. It excludes the plug-in from both triggers and has no
    /// effect on the list.
    /// </summary>
    private Boolean m_Disregarded;
    public Boolean Disregarded
    {
      get
      {
        return this.m_Disregarded;
      }
      set
      {
        this.m_Disregarded = value;
      }
    }

    /// <summary>
    /// Matched to NextVersion with Equals, which compares all four components. A stored "2.1"
    /// therefore does not match a reported 2.1.0, because their Build values are -1 and 0.
    /// </summary>
    private Version m_DontShowAgain;
    [XmlIgnore]
    public Version DontShowAgain
    {
      get
      {
        return this.m_DontShowAgain;
      }
      set
      {
        this.m_DontShowAgain = value;
      }
    }

    public String DontShowAgainAsString
    {
      get
      {
        return this.DontShowAgain == null ? null : this.DontShowAgain.ToString();
      }
      set
      {
        this.DontShowAgain = new Version(value);
      }
    }
  }

  /// <summary>
  /// The root object of PlugInData.xml, holding the per-plug-in records keyed by name plus the time
  /// of the last display.
  /// </summary>
  [Serializable]
  public class PlugInInfo_Persistable
  {
    DictionarySerializable<String, PlugInInfo> m_PlugIns;
    public DictionarySerializable<String, PlugInInfo> PlugIns
    {
      get
      {
        return this.m_PlugIns;
      }
      set
      {
        this.m_PlugIns = value;
      }
    }

    DateTime m_LastDisplayed_UTC;
    public DateTime LastDisplayed_UTC
    {
      get
      {
        return this.m_LastDisplayed_UTC;
      }
      set
      {
        this.m_LastDisplayed_UTC = value;
      }
    }

    /// <summary>
    /// MinValue makes the interval check pass on first use.
    /// </summary>
    public PlugInInfo_Persistable()
    {
      PlugIns = new DictionarySerializable<String, PlugInInfo>();
      LastDisplayed_UTC = DateTime.MinValue;
    }

    /// <summary>
    /// Builds a fresh instance only for error cases, so a successful read replaces it entirely.
    /// </summary>
    public static PlugInInfo_Persistable Load()
    {
      // If the file is missing or any read fails, the fresh default instance is returned.
      PlugInInfo_Persistable p = new PlugInInfo_Persistable();

      XmlSerializer ser = new XmlSerializer(typeof(PlugInInfo_Persistable));
      try
      {
        // A relative path, resolved against the current directory, the same as in Persist.
        using (FileStream fs = File.OpenRead("PlugInData.xml"))
        {
          // DTDs are prohibited, so a file containing one throws and the default instance is
          // returned.
          XmlReaderSettings settings = new XmlReaderSettings() { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
          PlugInInfo_Persistable x;
          using (XmlReader xr = XmlReader.Create(fs, settings))
          {
            x = ser.Deserialize(xr) as PlugInInfo_Persistable;
          }

          fs.Close();

          p = x;
        }
      }
      catch (Exception )
      {
      }

      return p;
    }

    /// <summary>
    /// Serializes the whole object to the same relative path, creating or overwriting the file.
    /// </summary>
    public static void Persist(PlugInInfo_Persistable pi)
    {
      XmlSerializer ser = new XmlSerializer(typeof(PlugInInfo_Persistable));
      using (XmlTextWriter xw = new XmlTextWriter("PlugInData.xml", System.Text.Encoding.UTF8))
      {
        ser.Serialize(xw, pi);
        // Closing here flushes the writer. Dispose at the end of the using block closes it again
        // without harm.
        xw.Close();
      }
    }
  }
}
