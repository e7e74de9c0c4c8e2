/*
 * Runs the About window. On first activation it restores the saved window state, fills in the
 * title and the version text, and lists the loaded modules; a checkbox switches that list between
 * a subset and all modules. The System Information button builds a paginated PDF table of
 * interpreter settings, environment details and WMI class properties. It writes the PDF beside the
 * session configuration file and opens it through the main window's help document viewer. Closing
 * the window saves its position and state.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Management;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Diagnostics;
using System.Windows.Media.Imaging;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using BrideTo.Core;
using BrideTo.Data;
using ceTe.DynamicPDF;
using ceTe.DynamicPDF.PageElements;

namespace AlbeTix.APL64WpfSession
{
  /// <summary>
  /// Interaction logic for WinAbout.xaml
  /// </summary>
  #pragma warning disable CA1416
  public partial class WinAbout : Window, INotifyPropertyChanged
  {
    internal Apl apl;
    private AplSessionOptions _aplSessionOptions;

    public AplSessionOptions aplSessionOptions
    {
      get => _aplSessionOptions;
      set
      {
        _aplSessionOptions = value;
        OnPropertyChanged("aplSessionOptions");
        ToolTipBehavior.SetToolTipBehavior(this, value); // this must be done after aplSessionOptions has been set
      }
    }

    public WinAbout(string CLK)
    {
      // The PDF licence is registered before any document is built, because
      // PrepareSystemInformationPdfDocument creates documents later in this window's life.
      Document.AddLicense(CLK);
      Uri ur = new Uri(@"pack://application:,,,/AlbeTix.APL64WpfSession;component/Images/Del.gif");
      this.Icon = BitmapFrame.Create(ur);
      InitializeComponent();
    }

    public Assembly MyExecutingAssembly { get; set; }
    public WinStates winStates { get; set; }
    public string Sysver { get; set; }
    public string ProductName { get; set; }

    private void winAbout_Activated(object sender, EventArgs e)
    {
      // Activated fires every time the window regains focus, so the handler removes itself and the
      // setup below runs only once.
      winAbout.Activated -= winAbout_Activated; // delete this handler
      winStates = WinStates.Init_WinStates(winStates, this, Name, false);
      winAbout.Title = "About " + ProductName;
      txtBlkSysver.Text = Sysver;
      // DisplayModuleInfo, called next, replaces this DataContext with the module collection.
      DataContext = this;
      ToolTipBehavior.ResetToolTipBehavior(this);
      DisplayModuleInfo(true);
    }

    private void winAbout_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Stores the window's current placement under its Name, the same key Init_WinStates used on
      // activation.
      winStates.GetSet_WinState(Name, false, new WinState(this, Name), true);
    }

    private void bnHomePage_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      // UseShellExecute is needed so the address opens in the default browser rather than being
      // treated as an executable.
      Process.Start(new ProcessStartInfo("https://www.homepage.example") { UseShellExecute = true });
    }

    private void chkbxDispSubset_Checked(object sender, RoutedEventArgs e)
    {
      // Checked passes true and unchecked passes false, so the subset shown on first activation
      // matches the checked state.
      DisplayModuleInfo(true);
    }

    private void chkbxDispSubset_Unchecked(object sender, RoutedEventArgs e)
    {
      DisplayModuleInfo(false);
    }


    #pragma warning disable
    public event PropertyChangedEventHandler PropertyChanged;
    #pragma warning restore
    protected void OnPropertyChanged([CallerMemberName] string name = "")
    {
      this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }

    // if bmio is true then modules included in IO are excluded
    private void DisplayModuleInfo(bool bmio)
    {
      // The collection is rebuilt on every toggle, and both the list and the DataContext are
      // pointed at the new instance.
      AssyInfoColl assyInfoColl = new AssyInfoColl(MyExecutingAssembly, bmio);
      listViewAssyInfoColl.ItemsSource = assyInfoColl.MyAssyInfoColl;
      DataContext = assyInfoColl;
    }

    private void BnSystemInfo_OnClick(object sender, RoutedEventArgs e)
    {
      PrepareSystemInformationPdfDocument();
    }

    void PrepareSystemInformationPdfDocument()
    {
      // The template's header label and page-number label repeat on every page the table spills
      // onto. The number label sits at Y 680, right-aligned across a 512-point width.
      Template template = new Template();
      Font fontHeadings = Font.Helvetica;
      Font fontHeadingsBold = Font.HelveticaBold;
      float fontSizeText = 12f;
      float fontSizeHeadings = 16f;

      // Create a template and add the first label
      Label labelLine1 = new Label("System Information", 0f, 0f, 200f, 20f, fontHeadings, 12f, RgbColor.Blue);
      template.Elements.Add(labelLine1);

      template.Elements.Add(new PageNumberingLabel("%%SP%% of %%ST%%",
                                                   0f,
                                                   680f,               // Y
                                                   512f,               // Width
                                                   12f,                // Height
                                                   Font.Helvetica,     // Font
                                                   12f,                // Font Size
                                                   TextAlign.Right)); // Alignment
      // Create the document
      Document document = new Document();
      document.Tag = new TagOptions();
      document.Template = template;
      Page page;

      // Create the table
      PageSize pageSize = PageSize.Letter;
      // The table starts at (30,30) and is 450 by 600 points, with two 200-point columns for name
      // and value. Heading rows use the bold 16-point font, and other rows use 12 points.
      Table2 table = new Table2(30f, 30f, 450f, 600f);
      table.Columns.Add(200f);
      table.Columns.Add(200f);
      table.Rows.Add(20f, fontHeadings, fontSizeText);

      AddRowToTable("APL64", "Value", ref table, fontHeadingsBold, fontSizeHeadings);
      AddRowToTable("⎕ACBD", Quad.ACBD(apl).GetString(), ref table, fontHeadings, fontSizeText);
      AddRowToTable("⎕EXEPATH", Quad.EXEPATH(apl).GetString(), ref table, fontHeadings, fontSizeText);
      AddRowToTable("⎕CT", Quad.CT(apl).GetDouble().ToString(), ref table, fontHeadings, fontSizeText);
      AddRowToTable("⎕IO", Quad.IO(apl).GetInt().ToString(), ref table, fontHeadings, fontSizeText);
      AddRowToTable("⎕OS", Quad.OS(apl).GetString(), ref table, fontHeadings, fontSizeText);
      AddRowToTable("⎕PP", Quad.PP(apl).GetInt().ToString(), ref table, fontHeadings, fontSizeText);
      AddRowToTable("⎕PW", Quad.PW(apl).GetInt().ToString(), ref table, fontHeadings, fontSizeText);
      // Adds one row for each ⎕SYS element, labelled with its zero-based index.
      int[] sysArr = Quad.SYS(apl).IntValues;
      for(int i= 0; i < sysArr.Length; i++)
        AddRowToTable($"⎕SYS[{i}]", sysArr[i].ToString(), ref table, fontHeadings, fontSizeText);
      AddRowToTable("⎕SYSCONFIGFILE", Quad.SYSCONFIGFILE(apl).GetString(), ref table, fontHeadings, fontSizeText);
      AddRowToTable("⎕SYSID", Quad.SYSID(apl).GetString(), ref table, fontHeadings, fontSizeText);
      // The first ten items of ⎕SYSINIT are read by position. Items read with GetInt or GetString
      // fall back to an empty string when GetString returns null, and the others are shown through
      // their ToString text.
      Aval SYSINIT = Quad.SYSINIT(apl);
      AddRowToTable($"⎕SYSINIT[01]", $"{SYSINIT.Pick(0).GetInt()}", ref table, fontHeadings, fontSizeText);
      AddRowToTable($"⎕SYSINIT[02]", SYSINIT.Pick(1).GetString()??"", ref table, fontHeadings, fontSizeText);
      AddRowToTable($"⎕SYSINIT[03]", SYSINIT.Pick(2).GetString()??"", ref table, fontHeadings, fontSizeText);
      AddRowToTable($"⎕SYSINIT[04]", $"{SYSINIT.Pick(3)}", ref table, fontHeadings, fontSizeText);
      AddRowToTable($"⎕SYSINIT[05]", SYSINIT.Pick(4).GetString()??"", ref table, fontHeadings, fontSizeText);
      AddRowToTable($"⎕SYSINIT[06]", $"{SYSINIT.Pick(5)}", ref table, fontHeadings, fontSizeText);
      AddRowToTable($"⎕SYSINIT[07]", $"{SYSINIT.Pick(6)}", ref table, fontHeadings, fontSizeText);
      AddRowToTable($"⎕SYSINIT[08]", SYSINIT.Pick(7).GetString()??"", ref table, fontHeadings, fontSizeText);
      AddRowToTable($"⎕SYSINIT[09]", $"{SYSINIT.Pick(8).GetInt()}", ref table, fontHeadings, fontSizeText);
      // The tenth item is a nested vector, so it gets one row per element, labelled from 1 up to
      // its first axis length.
      for(int i = 0; i < SYSINIT.Pick(9).Shape[0]; i++)
        AddRowToTable($"⎕SYSINIT[10][{i+1}]", SYSINIT.Pick(9).Pick(i).GetString()??"", ref table, fontHeadings, fontSizeText);
      AddRowToTable("⎕SYSVER", Quad.SYSVER(apl).GetString(), ref table, fontHeadings, fontSizeText);
      int[] sv = Quad.SYSVERN(apl).AsInt();
      // Expects at least four elements in ⎕SYSVERN and prints them space-separated.
      AddRowToTable("⎕SYSVERN", $"{sv[0]} {sv[1]} {sv[2]} {sv[3]}", ref table, fontHeadings, fontSizeText);
      AddRowToTable("⎕USERID", Quad.USERID(apl).GetString(), ref table, fontHeadings, fontSizeText);
      AddRowToTable("⎕USERPATH", Quad.USERPATH(apl).GetString(), ref table, fontHeadings, fontSizeText);
      AddRowToTable("⎕WA", Quad.WA(apl).GetDouble().ToString(), ref table, fontHeadings, fontSizeText);
      AddRowToTable("⎕WSSIZE", Quad.WSSIZE(apl).GetDouble().ToString(), ref table, fontHeadings, fontSizeText);

      AddRowToTable("System.Environment", "Value", ref table, fontHeadingsBold, fontSizeHeadings);
      AddRowToTable("Machine Name", Environment.MachineName, ref table, fontHeadings, fontSizeText);
      AddRowToTable("OS Version", Environment.OSVersion.ToString(), ref table, fontHeadings, fontSizeText);
      AddRowToTable("CLR Runtime Version", Environment.Version.ToString(), ref table, fontHeadings, fontSizeText);
      AddRowToTable("Processor Count", Environment.ProcessorCount.ToString(), ref table, fontHeadings, fontSizeText);

      AddRowToTable("Command Line Arguments", "Value", ref table, fontHeadings, fontSizeText);
      // Each command line argument gets its own row with an empty name cell.
      foreach(string s in Environment.GetCommandLineArgs())
        AddRowToTable("", s, ref table, fontHeadings, fontSizeText);

      // Each WMI class gets a bold heading row followed by its property rows; see
      // GetManagementInfo.
      GetManagementInfo("Win32_Processor", ref table, fontHeadings, fontSizeText, fontHeadingsBold, fontSizeHeadings);
      GetManagementInfo("Win32_OperatingSystem", ref table, fontHeadings, fontSizeText, fontHeadingsBold, fontSizeHeadings);
      GetManagementInfo("Win32_ComputerSystem", ref table, fontHeadings, fontSizeText, fontHeadingsBold, fontSizeHeadings);

      // Loop through the table, creating new pages as necessary, until all the table content has been rendered.
      do
      {
        // Each pass puts the remaining table on a new page. GetOverflowRows then returns the rows
        // that did not fit, or null once all rows are placed, so a long table runs across as many
        // pages as it needs.
        page = new Page(pageSize);

        // Add the table with the initial data.
        page.Elements.Add(table);
        document.Pages.Add(page);

        // Get additional records
        table = table.GetOverflowRows();
      } while(table != null);

      // The PDF is written and shown only when the owner is the main window, because the output
      // folder comes from its command line configuration path.
      if(this.Owner is MainWindow mw)
      {
        string dir = System.IO.Path.GetDirectoryName(mw.aplCmdLineArgs.Apl64ConfigPath);
        // Creates the folder if it is missing, and removes any earlier report so Draw writes a new
        // file under the same name.
        Directory.CreateDirectory(dir);
        string sysInfoPath = System.IO.Path.Combine(dir, "System Information.pdf");
        if(File.Exists(sysInfoPath)) File.Delete(sysInfoPath);
        document.Draw(sysInfoPath);
        HelpDocHistElt helpDocHistElt = new HelpDocHistElt(sysInfoPath, "", aplSessionOptions.LocalDocumentationPath, false, false);
        // The saved file is opened through the main window's help document viewer as a history
        // entry.
        mw.ShowHelpDocElt(helpDocHistElt, true, true);
      }
    }

    private void AddRowToTable(string cellText1, string cellText2, ref Table2 table, Font font, float fontSize)
    {
      // Every row is 20 points high with exactly two cells, matching the two table columns.
      Row2 row = table.Rows.Add(20f, font, fontSize);
      row.Cells.Add(cellText1);
      row.Cells.Add(cellText2);
    }

    private void GetManagementInfo(string path, ref Table2 table, Font font, float fontSizeText, Font fontHeading, float fontSizeHeading)
    {
      ManagementClass managementClass = new ManagementClass(path);
      AddRowToTable("Management Class", path, ref table, fontHeading, fontSizeHeading);
      try
      {
        // Property names come from the class definition, and each instance is queried for those
        // names. With several instances, for example two processors, the whole property list
        // repeats once per instance.
        ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();
        PropertyDataCollection properties = managementClass.Properties;
        foreach (ManagementObject mo in managementObjectCollection)
        {
          foreach (PropertyData p in properties)
          {
            try
            {
              // A failure reading one property is caught here, so the rest of the properties and
              // instances are still listed.
              object? propValue = mo.Properties[p.Name].Value;
              if (propValue is not null)
              {
                AddRowToTable(p.Name, propValue.ToString(), ref table, font, fontSizeText);
              }
              else
              {
                AddRowToTable(p.Name, "Property value is null", ref table, font, fontSizeText);
              }
            }
            catch
            {
              AddRowToTable(p.Name, "Cannot obtain property value", ref table, font, fontSizeText);
            }
          }
        }
      }
      catch (Exception e)
      {
        // When the instances cannot be listed at all, a single row with the exception message
        // takes the place of the class's properties.
        AddRowToTable("Cannot access ManagementClass", e.Message, ref table, font, fontSizeText);
      }
    }

    private void bnClose_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      this.Close();
    }
  }
}
