/*
 * Decides whether the application is licensed and which feature groups it may use. It tries, in
 * order, the licences reported over the device manager's bus, then a hardware dongle, then a
 * file-based licence object. CheckLicence sets a feature bit mask and a validity flag, and saves
 * the chosen protection type in Config.GeneralSettings. It then calls InitLicenceFunctions, which
 * expands the mask into LicencedFeatures and raises LicenceChanged. DeviceManager must be called
 * before CheckLicence, because the bus licences are read through it. StartCheckingLicence repeats
 * the check every minute on a second thread, which shares all these fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;

namespace Calsaria.Mts.App;

using System.Windows.Forms;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement;
using Calsaria.Support.Licence;
using Calsaria.WyBus;
using Application = System.Windows.Forms.Application;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

public class CLicence
{
  /// <summary>
  /// Resolves to common application data\CompanyName\ProductName\License\ and keeps the trailing
  /// separator. CopyLicenseLibraries copies into it, and the dongle and file-based licence objects
  /// are given it.
  /// </summary>
  private string strLicenseDirectory =
    System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)+"\\"+
    Application.CompanyName+"\\"+
    Application.ProductName+"\\License\\";

  private LicenceBase objLicence = null;
  private List<enmFigureAndFunctionGroups> lstLicencedFeatures = new List<enmFigureAndFunctionGroups>();
  private List<enmFigureAndFunctionGroups> lstCalsariaElementsFeatures = new List<enmFigureAndFunctionGroups>
    { enmFigureAndFunctionGroups.ABOUT, enmFigureAndFunctionGroups.CONFIG, enmFigureAndFunctionGroups.OPTIONS};

  private bool blnIsValid = false;
  /// <summary>
  /// These two flags are only ever set to true in this class, so a later check does not clear them.
  /// </summary>
  private bool blnProfessionalLicenseValid = false;
  private bool blnElementsLicenseValid = false;
  private Thread trdLicenceChecker = null;
  private CMeasurementDeviceManager objDeviceManager = null;
  /// <summary>
  /// Feature bit mask in which bit n-1 grants the feature group whose enum value is n (see
  /// IsBitSet).
  /// </summary>
  private uint intFeatures = 0;
  private CWyBusLicense objWyBusLicense = null;
  /// <summary>
  /// Protection type this object last saved. CheckLicence compares it with
  /// Config.GeneralSettings.ProtectionType so the configuration is written only when the type
  /// changes.
  /// </summary>
  private Calsaria.Support.Licence.ProtectionType objProtectionType = ProtectionType.CalsariaConnect;

  #region public properties

  public LicenceBase Licence { get { return objLicence; } }

  //-------------------------------------------------------------------------------------------------------------------
  public List<enmFigureAndFunctionGroups> LicencedFeatures
  {
    get
    {
      return lstLicencedFeatures;
    }
    set
    {
      lstLicencedFeatures = value;
    }
  }

  //-------------------------------------------------------------------------------------------------------------------

  public bool IsValid { get { return blnIsValid; } }

  //-------------------------------------------------------------------------------------------------------------------

  public void DeviceManager(CMeasurementDeviceManager deviceManager)
  {
    objDeviceManager = deviceManager;
  }

  //-------------------------------------------------------------------------------------------------------------------

  public CWyBusLicense WyBusLicense
  {
    get
    {
      return objWyBusLicense;
    }
  }

  //-------------------------------------------------------------------------------------------------------------------

  public uint Features
  {
    get
    {
      return intFeatures;
    }
  }

  #endregion

  #region public events

  /// <summary>
  /// Raised by InitLicenceFunctions with a null sender, on whichever thread ran the check,
  /// including the periodic checker thread.
  /// </summary>
  public event EventHandler LicenceChanged;

  #endregion

  #region public methods

  /// <summary>
  /// Rebuilds LicencedFeatures from intFeatures and raises LicenceChanged in both branches. When
  /// the licence is invalid the list stays empty, so IsFeatureSet returns false for every group.
  /// </summary>
  public void InitLicenceFunctions()
  {
    if (!blnIsValid)
    {
      lstLicencedFeatures.Clear();
      if (LicenceChanged != null) LicenceChanged(null, new EventArgs());
    }
    else
    {
      lstLicencedFeatures.Clear();

      // Each group is tested against the mask on its own. A group not listed here is never added,
      // even if its bit is set.
      if (IsBitSet(intFeatures, enmFigureAndFunctionGroups.BASIC))
        lstLicencedFeatures.Add(enmFigureAndFunctionGroups.BASIC);
      if (IsBitSet(intFeatures, enmFigureAndFunctionGroups.ABOUT))
        lstLicencedFeatures.Add(enmFigureAndFunctionGroups.ABOUT);
      if (IsBitSet(intFeatures, enmFigureAndFunctionGroups.CONFIG))
        lstLicencedFeatures.Add(enmFigureAndFunctionGroups.CONFIG);
      if (IsBitSet(intFeatures, enmFigureAndFunctionGroups.OPTIONS))
        lstLicencedFeatures.Add(enmFigureAndFunctionGroups.OPTIONS);
      if (IsBitSet(intFeatures, enmFigureAndFunctionGroups.ADVANCED))
        lstLicencedFeatures.Add(enmFigureAndFunctionGroups.ADVANCED);
      if (IsBitSet(intFeatures, enmFigureAndFunctionGroups.INDUSTRY))
        lstLicencedFeatures.Add(enmFigureAndFunctionGroups.INDUSTRY);
      if (IsBitSet(intFeatures, enmFigureAndFunctionGroups.SIGNAL_ANALYSIS))
        lstLicencedFeatures.Add(enmFigureAndFunctionGroups.SIGNAL_ANALYSIS);
      if (IsBitSet(intFeatures, enmFigureAndFunctionGroups.POWER_ANALYSIS))
        lstLicencedFeatures.Add(enmFigureAndFunctionGroups.POWER_ANALYSIS);
      if (IsBitSet(intFeatures, enmFigureAndFunctionGroups.TILT_MOTION_ANALYSIS))
        lstLicencedFeatures.Add(enmFigureAndFunctionGroups.TILT_MOTION_ANALYSIS);
      if (IsBitSet(intFeatures, enmFigureAndFunctionGroups.SHOCK))
        lstLicencedFeatures.Add(enmFigureAndFunctionGroups.SHOCK);
      if (IsBitSet(intFeatures, enmFigureAndFunctionGroups.HistoricalData))
        lstLicencedFeatures.Add(enmFigureAndFunctionGroups.HistoricalData);
      if (IsBitSet(intFeatures, enmFigureAndFunctionGroups.FFT))
        lstLicencedFeatures.Add(enmFigureAndFunctionGroups.FFT);

      if (LicenceChanged != null)
        LicenceChanged(null, new EventArgs());
    }
  }

  //-------------------------------------------------------------------------------------------------------------------

  public bool IsFeatureSet(enmFigureAndFunctionGroups feature)
  {
    if (lstLicencedFeatures.Contains(feature))
      return true;
    else
      return false;
  }

  //-------------------------------------------------------------------------------------------------------------------

  private bool IsBitSet(uint intFeatures, enmFigureAndFunctionGroups feature)
  {
    int intFeature = (int)feature;
    // Subtraction binds tighter than the shift, so this is intFeatures >> (intFeature - 1).
    uint tmp = intFeatures >> intFeature - 1;
    uint intBit = tmp & 1;

    return intBit == 1;
  }

  //-------------------------------------------------------------------------------------------------------------------

  public bool CheckLicence(FormMts frmOwner, bool blnCopyLicenseLibraries)
  {
    CTrace.TraceStartMethod();

    try
    {
      //Copy libraries
      if(blnCopyLicenseLibraries)
        CopyLicenseLibraries();

      // Cleared so that the dongle comparison below starts from the mask set by a bus licence in
      // this pass, or from zero if none is found.
      intFeatures = 0;

      while(true)
      {
        //Check Calsaria Connect (legacy and Elements)
        CTrace.TraceInformation("Checking CalsariaConnect protection");
        //Legacy licence protection
        var lstLicences = objDeviceManager.WyBus.GetLicenses();
        // A match on this first entry sets validity at once and skips the dongle and file checks
        // altogether.
        var specLicense = lstLicences.Find(p => p.Application == "029-SPEC" && p.State == WyBusLicenseState.CL_OK);
        if (specLicense != null)
        {
          CheckCalsariaConnectProtection(specLicense, 65535);    //All features
          blnIsValid = true;
          Config.GeneralSettings.ProtectionType = ProtectionType.CalsariaConnect;
          break;
        }
        else
        {
          //Check if professional licence is valid
          var profplusLicense = lstLicences.Find(p => p.Application == "029-PROF" && p.State == WyBusLicenseState.CL_OK);
          if (profplusLicense != null)
          {
            CheckCalsariaConnectProtection(profplusLicense, 143);
            blnProfessionalLicenseValid = true;
          }

          //Elements licence
          if (!blnProfessionalLicenseValid)
          {
            var elementsLicense = lstLicences.Find(p => p.Application == "029-ELEMENTS" && p.State == WyBusLicenseState.CL_OK);
            if (elementsLicense != null)
            {
              CheckCalsariaConnectProtection(elementsLicense, 9);
              blnElementsLicenseValid = true;
            }
            else
            {
              blnIsValid = false;
            }
          }
        }

        // blnIsValid is not reset at the start of a call. It is forced false only when the third
        // entry is looked up and not found, so a true value left from an earlier call skips the
        // dongle and file checks.
        if (!blnIsValid)
        {
          CTrace.TraceInformation("Is CalsariaConnect Licence valid=" + blnIsValid);

          //Dongle protection
          CTrace.TraceInformation("Checking dongle protection");
          objLicence = new DinkeyDonglePro(strLicenseDirectory, System.Windows.Forms.Application.ProductName,
                                                                11070, "WYLERSFT", "WYLERSPEC");

          //Check valid license
          blnIsValid = objLicence.CheckLicence(false, false);
          uint intDongleFeatures = objLicence.Features;
          CTrace.TraceInformation("Is dongle Licence valid=" + blnIsValid);

          //Use dongle license if available and no other license is present or does not grant more features
          if (intDongleFeatures >= intFeatures && blnIsValid)
          {
            intFeatures = intDongleFeatures;
            Config.GeneralSettings.ProtectionType = ProtectionType.Dongle;
            break;
          }
          //Use professional or elements licence to avoid the CopyMinder check
          else if (blnProfessionalLicenseValid || blnElementsLicenseValid)
          {
            blnIsValid = true;
            Config.GeneralSettings.ProtectionType = ProtectionType.CalsariaConnect;
            break;
          }
          else
          {
            CTrace.TraceInformation("Checking CopyMinder protection");
            //CopyMinder protection
            objLicence = new CopyMinder(strLicenseDirectory, System.Windows.Forms.Application.ProductName,
                                                              "KF", "CALSARIA_CM_SPEC");
            //Check valid license
            blnIsValid = objLicence.CheckLicence(true, true) ||
                         objLicence.HasValidProductKey && objLicence.ExpiryDate > DateTime.Now && objLicence.ExpiryDate.Year < 2200;

            intFeatures = (uint)objLicence.Features;
            CTrace.TraceInformation("Is Copy Minder Licence valid=" + blnIsValid);

            //Use CopyMinder license if valid
            if (blnIsValid)
            {
              Config.GeneralSettings.ProtectionType = ProtectionType.CopyMinder;
              break;
            }
          }
        }

        //Retry if licence is not valid
        if (!blnIsValid)
        {
          // None is saved before any retry, so the configuration records the failure even if the
          // user then retries.
          Config.GeneralSettings.ProtectionType = ProtectionType.None;
          Config.Save();

          if (frmOwner != null)
          {
            DialogResult dr = DialogResult.None;

            FLicenceRetryViewer frmLicenceRetryViewer = new FLicenceRetryViewer();

            frmOwner.FadeOut(75);
            // The dialog is shown through Invoke so that it runs on the owner's UI thread, and the
            // captured dr carries its result back to this thread.
            frmOwner.Invoke(new Action(() => { dr = frmLicenceRetryViewer.ShowDialog(frmOwner); }));

            // OK ends the loop with the licence still invalid. Any other result runs the whole
            // check again.
            if (dr == DialogResult.OK)
            {
              break;
            }
          }
          else
          {
            break;
          }
        }
        else
        {
          break;
        }
      }

      // Writes the configuration only when the protection type differs from the one this object
      // remembers, so periodic checks with no change do not save.
      if (objProtectionType != Config.GeneralSettings.ProtectionType)
      {
        objProtectionType = Config.GeneralSettings.ProtectionType;
        Config.Save();
      }

      // Runs whenever an owner was given, including when the first pass succeeded and no fade-out
      // happened.
      if (frmOwner != null)
        frmOwner.FadeIn();

      //Init licence functions
      InitLicenceFunctions();

      return blnIsValid;
    }
    catch (ThreadAbortException) //Can occur on exit the program -> no error handling
    {
      return false;
    }
    catch (Exception ex)
    {
      FSplashScreen.CloseForm();
      ErrorEventArguments cea = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
      CTrace.TraceException(null, cea);
      return false;
    }
    finally
    {
      CTrace.TraceEndMethod();
    }
  }

  public void InitWyBus()
  {
    objDeviceManager.initWyBus();
  }

  //-------------------------------------------------------------------------------------------------------------------

  private void CheckCalsariaConnectProtection(CWyBusLicense license, uint feature)
  {
    objWyBusLicense = license;
    intFeatures = feature;
  }

  //-------------------------------------------------------------------------------------------------------------------

  private void CheckLicenceThread()
  {
    while(true)
    {
      CheckLicence(null, false);
      Thread.Sleep(TimeSpan.FromMinutes(1));
    }
  }

  //-------------------------------------------------------------------------------------------------------------------

  //Copy the license libraries for x32 and x64 system to the License directory in the common application data
  //If running on developer environment (startup directory is same as license directory), the copy process is ignored as the libraries reside in the exe directory
  public bool CopyLicenseLibraries()
  {
    try
    {
      //If startup path is license path, the libraries are in the exe delivery directory and don't need to be copied
      if (System.Windows.Forms.Application.StartupPath == strLicenseDirectory)
        return true;

      CTrace.TraceInformation("Copying License library. Local Directory = " +
                              System.Windows.Forms.Application.StartupPath +
                              "\\, License Directory = " + strLicenseDirectory);

      string strLocalDirectory = Application.StartupPath + "\\License\\";
      // strLicenseDirectory already ends in a separator, so this path contains a doubled
      // backslash, which Windows path handling accepts.
      string strX64LicenseDirectory = strLicenseDirectory + "\\x64\\";

      if (!Directory.Exists(strLicenseDirectory))
        Directory.CreateDirectory(strLicenseDirectory);

      if (!Directory.Exists(strX64LicenseDirectory))
        Directory.CreateDirectory(strX64LicenseDirectory);

      if (File.Exists(strLocalDirectory + "cm.dll"))
      {
        //Copy local->roaming
        if (!File.Exists(strLicenseDirectory + "cm.dll"))
          File.Copy(strLocalDirectory + "cm.dll", strLicenseDirectory + "cm.dll");
      }

      if (File.Exists(strLocalDirectory + "cm64.dll"))
      {
        //Copy local->roaming\x64
        if (!File.Exists(strX64LicenseDirectory + "cm64.dll"))
          File.Copy(strLocalDirectory + "cm64.dll", strX64LicenseDirectory + "cm64.dll");

        //Copy local->roaming\x64 with alternative file name
        if (!File.Exists(strX64LicenseDirectory + "cm.dll"))
          File.Copy(strLocalDirectory + "cm64.dll", strX64LicenseDirectory + "cm.dll");
      }

      if (File.Exists(strLocalDirectory + "cm.dll.cm"))
      {
        //Copy local->roaming
        if (!File.Exists(strLicenseDirectory + "cm.dll.cm"))
          File.Copy(strLocalDirectory + "cm.dll.cm", strLicenseDirectory + "cm.dll.cm");

        //Copy local->roaming\x64
        if (!File.Exists(strX64LicenseDirectory + "cm.dll.cm"))
          File.Copy(strLocalDirectory + "cm.dll.cm", strX64LicenseDirectory + "cm.dll.cm");
      }

      if (File.Exists(strLocalDirectory + "dpcom32.dll"))
      {
        //Copy local->roaming
        if (!File.Exists(strLicenseDirectory + "dpcom32.dll"))
          File.Copy(strLocalDirectory + "dpcom32.dll", strLicenseDirectory + "dpcom32.dll");
      }

      if (File.Exists(strLocalDirectory + "dpwin32.dll"))
      {
        //Copy local->roaming
        if (!File.Exists(strLicenseDirectory + "dpwin32.dll"))
          File.Copy(strLocalDirectory + "dpwin32.dll", strLicenseDirectory + "dpwin32.dll");
      }

      if (File.Exists(strLocalDirectory + "dpwin32debug.dll"))
      {
        //Copy local->roaming
        if (!File.Exists(strLicenseDirectory + "dpwin32debug.dll"))
          File.Copy(strLocalDirectory + "dpwin32debug.dll", strLicenseDirectory + "dpwin32debug.dll");
      }

      if (File.Exists(strLocalDirectory + "dpcom64.dll"))
      {
        //Copy local->roaming\x64
        if (!File.Exists(strX64LicenseDirectory + "dpcom64.dll"))
          File.Copy(strLocalDirectory + "dpcom64.dll", strX64LicenseDirectory + "dpcom64.dll");
      }

      if (File.Exists(strLocalDirectory + "dpwin64.dll"))
      {
        //Copy local->roaming\x64
        if (!File.Exists(strX64LicenseDirectory + "dpwin64.dll"))
          File.Copy(strLocalDirectory + "dpwin64.dll", strX64LicenseDirectory + "dpwin64.dll");
      }

      return true;
    }
    catch (Exception ex)
    {
      ErrorEventArguments cea = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
      CTrace.TraceException(null, cea);
      CException.ShowException(cea);
      return false;
    }
  }

  public void StartCheckingLicence()
  {
    // The thread is not set as a background thread, so StopCheckingLicence must be called before
    // the process can exit.
    trdLicenceChecker = new Thread(CheckLicenceThread);
    trdLicenceChecker.Priority = ThreadPriority.BelowNormal;
    trdLicenceChecker.Start();
  }

  /// <summary>
  /// The abort reaches CheckLicence as a ThreadAbortException, which it catches and turns into a
  /// false result.
  /// </summary>
  public void StopCheckingLicence()
  {
    if (trdLicenceChecker != null)
    {
      trdLicenceChecker.Abort();
      trdLicenceChecker = null;
    }
  }

  /// <summary>
  /// The class does not implement IDisposable, so owners must call this explicitly to stop the
  /// checker thread.
  /// </summary>
  public void Dispose()
  {
    StopCheckingLicence();
    objLicence = null;
  }

  #endregion

} // end of class
