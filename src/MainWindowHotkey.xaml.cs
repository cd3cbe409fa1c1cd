/*
 * Builds a small popup menu for display settings: a welcome page offers Display, Scaling and
 * Stereo 3D entries, and each entry opens a page of toggle buttons. Each page is built from the
 * current display topology, the available-device mask and capabilities queried through
 * CDisplayConfig, CDevice and CEDID. Choosing an option changes nothing here: the click handlers
 * look up a window by Utils.SZHKWNDCLASS and Utils.SZHKWNDNAME, post it a WM_USER-based message,
 * and close wndHotKeyMenu. selectedWizardBranch records which page is showing, and Window_Loaded
 * hooks WndProc so display, device and reset messages reach the window. Display changes are
 * rebuilt through a 300 ms one-shot DispatcherTimer latched by IsDCInProcess, and the scaling
 * fields filled by UpdateCurrentAndSupportedScaling are read by the scaling page and its hover and
 * focus handlers.
 */
namespace GfxUIHotKeyMenu
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Collections.Generic;
    using System.Windows.Input;
    using ServiceLibrary;
    using Microsoft.Win32;
    using System.Threading;
    using System.Drawing;
    using System.Windows.Interop;
    using System.Windows.Threading;
    using GfxUIHotKeyMenu.HelperClasses;

    /// <summary>
    /// Interaction logic for MainWindowHotkey.xaml
    /// </summary>
    public partial class MainWindowHotkey : Window
    {
        /// <summary>
        /// Empty subclass of CDisplayConfig, so it behaves exactly as its base; the device tests
        /// below create one only to call GetAvailableDevices into a fresh CDevice.
        /// </summary>
        public class CDisplayInfo : CDisplayConfig { }
        /// <summary>
        /// Empty subclass of CEDID; GetDisplayEditInfo creates one to read each present device's
        /// EDID block through GetEDIDBlock.
        /// </summary>
        public class CEdidInfo : CEDID { }

        // Defines maximum displays the OS could support.
        public const int MAX_ACTIVE_DISPLAYS = 4;
        // Defines the maximum number of supported UI options.
        public const int MAX_UI_OPTIONS_SUPPORTED = MAX_ACTIVE_DISPLAYS;
        // Defines the maximum number of UI Options to be displayed.
        public const int MAX_UI_OPTIONS_DISPLAY = MAX_ACTIVE_DISPLAYS + 2;

        // This part of code represents the main display page dialog.
        // 'wndHotKeyMenu' is the instance of MainWindowHotkey.It represents the main display page.
        public const int WM_USER = 0x0400;        
        /// <summary>
        /// Custom messages are offsets from WM_USER (0x0400), so this one is 0x0418; the next two
        /// are 0x0419 and 0x041A, and the numbered DFP messages below take 0x0423 to 0x0426.
        /// </summary>
        public const int WM_CUI_HOTKEY_CRT = WM_USER + 24;
        public const int WM_CUI_HOTKEY_LFP = WM_USER + 25;
        public const int WM_CUI_HOTKEY_DFP = WM_USER + 26;
        public const int WM_CUI_HOTKEY_DFP1 = WM_USER + 35;
        public const int WM_CUI_HOTKEY_DFP2 = WM_USER + 36;
        public const int WM_CUI_HOTKEY_DFP3 = WM_USER + 37;
        public const int WM_CUI_HOTKEY_DFP4 = WM_USER + 38;
        /// <summary>
        /// Scaling requests take WM_USER + 28 to + 31, that is 0x041C to 0x041F; each is posted
        /// with wParam and lParam both 0 by the click handler of the matching scaling button, so
        /// the message number alone names the option.
        /// </summary>
        public const int WM_CUI_SCALING_CENTRE = WM_USER + 28;
        public const int WM_CUI_SCALING_FS = WM_USER + 29;
        public const int WM_CUI_SCALING_MDS = WM_USER + 30;
        public const int WM_CUI_SCALING_MAS = WM_USER + 31;

        /// <summary>
        /// Stereo 3D requests take WM_USER + 32 to + 34 (0x0420 to 0x0422), between the scaling
        /// block and the numbered DFP block at + 35, so every custom message here has its own
        /// number; the S3D click handlers post them with zero parameters.
        /// </summary>
        public const int WM_CUI_S3D_NONS3D = WM_USER + 32;
        public const int WM_CUI_S3D_SIDE_BY_SIDE = WM_USER + 33;
        public const int WM_CUI_S3D_TOP_BOTTOM = WM_USER + 34;

        //This event is fired when the screen resolution is modified.
        private const int WM_DISPLAYCHANGE = 0x007E;
        //This device change event is fired when the display devices are removed or replugged.
        private const int WM_DEVICECHANGE = 0x0219;
        /// <summary>
        /// Bit flags tested against a mode entry's U32GFXS3DFormats: IsS3DOptionSupported reads
        /// TOP_BOTTOM (0x0040) and SIDE_BY_SIDE (0x0080), so an entry whose formats are 0x00C0
        /// carries both and one with 0x0001 carries neither of them.
        /// </summary>
        public const int FRAME_PACKED = 0x0001;
        public const int TOP_BOTTOM = 0x0040;
        public const int SIDE_BY_SIDE = 0x0080;

        // THE INSTANCE OF THE 'MainWindowHotkey.xaml' page representing the main display page dialog.
        public static MainWindowHotkey mainWindow = null;

        // Defines the set of wizard branches, each of which hold the UI displays associated with them.
        public enum WizardBranch
        {
            /// <summary>
            /// The numeric values matter: WndProc casts the wParam of Utils.WM_CUIHOTKEY_RESET
            /// straight into this enum, so wParam 2 selects ScalingWizard and 5 the welcome page.
            /// Reset treats None and welcome alike and does nothing for Total or any number not
            /// listed here.
            /// </summary>
            None = 0,
            DisplayWizard = 1,
            ScalingWizard = 2,
            S3DWizard = 3,

            Total = 4,
            welcome = 5
        }

        //Get or set the selectedWizardBranch.
        public WizardBranch SelectedWizardBranch
        {
            get
            {
                return this.selectedWizardBranch;
            }
            set
            {
                this.selectedWizardBranch = value;
            }
        }

        /// <summary>
        /// Starts on the welcome page; each Load*Page method switches it to its own branch, the
        /// back button returns it to welcome, and OnElapsed_RefreshTimer reads it to decide which
        /// page to rebuild after a display change.
        /// </summary>
        public WizardBranch selectedWizardBranch = WizardBranch.welcome;

        /// <summary>
        /// Set while UpdateCurrentAndSupportedScaling handles the path that counts as current: the
        /// primary path when IsSPSD, IsTwin or IsCloneOrCollage is set, or the path under the
        /// cursor in extended mode. Only that path's current aspect option is stored; the flag is
        /// cleared after each pass that reaches the aspect query.
        /// </summary>
        private bool bCurrentFocus = false;
        /// <summary>
        /// Current and supported aspect-option bit sets, both rebuilt from zero by
        /// UpdateCurrentAndSupportedScaling. Supported is the OR over all queried paths; current
        /// comes from the focused path only and stays 0 when that path reports 0.
        /// </summary>
        private uint currentScalingOptions = 0;
        private uint supportedScalingOptions = 0;

        /// <summary>
        /// Hover text for the display buttons: menuDescriptionN belongs to btnDisplayN and to
        /// device bit 1 &lt;&lt; (N - 1), and LoadDisplayPage fills it only for devices present in
        /// the mask.
        /// </summary>
        private string menuDescription1;
        private string menuDescription2;
        private string menuDescription3;
        private string menuDescription4;
        private string menuDescription5;
        private string menuDescription6;
        private string menuDescription7;
        private string menuDescription8;
        private string menuDescription9;
        private string menuDescription10;
        private string menuDescription11;
        private string menuDescription12;
        private string menuDescription13;
        private string menuDescription14;
        private string menuDescription15;
        private string menuDescription16;
        private string menuDescription17;
        private string menuDescription18;
        private string menuDescription19;
        private string menuDescription20;
        private string menuDescription21;
        private string menuDescription22;

        //Timer used to refresh the dialog after a display change.
        private DispatcherTimer RefreshTimer = new DispatcherTimer();

        /// <summary>
        /// This method represents the main display page dialog object initialisation.
        /// </summary>
        public MainWindowHotkey()
        {
            // InitializeComponent must run first, because the later steps set text and visibility
            // on named elements that exist only after the markup is loaded.
            InitializeComponent();

            // GetChipsetID(true) returns 0 when the driver information cannot be read or when the
            // family value itself is zero; in either case the application is asked to shut down.
            if (0 == GetChipsetID(true))
            {
                System.Windows.Application.Current.Shutdown();
            }

            // Fills the Utils device masks and DevSerialList with monitor names before any page is
            // shown, so display labels can be built from current data.
            GetDisplayEditInfo();

            // Builds the welcome page, sets selectedWizardBranch to welcome and decides which of
            // the three menu entries are visible.
            this.LoadWelcomePageStrings();

            // Exact culture-name comparison: only ar-SA and he-IL switch the window to
            // right-to-left; other Arabic or Hebrew culture names such as ar-EG stay
            // left-to-right.
            if (Thread.CurrentThread.CurrentUICulture.Name == "ar-SA" || Thread.CurrentThread.CurrentUICulture.Name == "he-IL")
            {
                FlowDirection = FlowDirection.RightToLeft;
            }
            else
            {
                FlowDirection = FlowDirection.LeftToRight;
            }

            // PreviewKeyDown is a tunnelling event raised from the window downwards, so Escape
            // reaches WindowPreviewKeyDown before any focused toggle button can handle the key.
            this.PreviewKeyDown += new KeyEventHandler(WindowPreviewKeyDown);
            
        }

        /// <summary>
        /// Latch for display-change handling: set when a refresh is requested through
        /// ProcessDisplayChange and cleared by OnElapsed_RefreshTimer, so repeated WM_DISPLAYCHANGE
        /// or smart-frame messages while a refresh is pending do not start a second one.
        /// </summary>
        private Boolean IsDCInProcess = false;

        /// <summary>
        /// Function to get chipset id from shared information.
        /// </summary>
        /// <param name="checkForActiveIntelDisplays"></param>
        /// <returns></returns>
        private UInt64 GetChipsetID(Boolean checkForActiveIntelDisplays)
        {
            // The result stays 0 unless the driver query succeeds; 0 is the value the constructor
            // treats as no usable graphics device.
            UInt64 u32DeviceID = 0;

            GRAPHICS_FAMILY_NAME deviceFamilyName = new GRAPHICS_FAMILY_NAME();
            //Set the flag depending upon whether to check for the active displays or not.If set to true,
            //it check for the active displays and retrieves its driver information.
            deviceFamilyName.checkForActiveIntelDisplays = checkForActiveIntelDisplays ? 1u : 0;

        //Retrieve the active display driver information.
            bool isDriverRetrived = Settings.GetDisplayDriverInformation(ref deviceFamilyName);

            // On success the family enum is widened to UInt64 and returned as is, so a family
            // whose enum value is 0 gives the same result as a failed query.
            if (!isDriverRetrived)
            {
                u32DeviceID = 0;
            }
            else
            {
                u32DeviceID = (UInt64)deviceFamilyName.eFamilyName;
            }
            return u32DeviceID;
        }

        /// <summary>
        ///  Event to close the display dialog on Esc key press.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void WindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Close ends only this window; btnClose_Click instead shuts down the whole
            // application.
            if (e.Key == Key.Escape)
                this.Close();
        }

        /// <summary>
        /// Function to load the string resource according to current culture.
        /// </summary>
        private void LoadWelcomePageStrings()
        {
            //Set the title of hot key window depending on graphics is iris.
            MsgBoxTitle.Text = Settings.IsIrisGraphics()    ? Utils.LoadResource("UIHotkeyMainPageNameForIris") 
                                                            : Utils.LoadResource("UIHotkeyMainPageName");
            // Marking the welcome branch lets OnElapsed_RefreshTimer rebuild this page after a
            // display change.
            this.selectedWizardBranch = WizardBranch.welcome;
            // Each entry's visibility rests on its support test: a supported entry is shown even
            // when its resource text is empty, and an unsupported one is collapsed.
            // IsDisplaySwitchingMenuSupported queries the device mask afresh on each call.
            tbDisplayOption.Text = Utils.LoadResource("UIHotKeyDisplay");
            //Display menu will be enabled based on supported option and if it hiden by above options then display menu will be hidden. 
            if (IsDisplaySwitchingMenuSupported())
            {
                btnDisplayOption.Visibility = System.Windows.Visibility.Visible;
            }

            else if (tbDisplayOption.Text.Equals("") || !IsDisplaySwitchingMenuSupported())
                btnDisplayOption.Visibility = System.Windows.Visibility.Collapsed;

            // Scaling is offered when IsPanelFittingMenuSupported passes; with ExpansionAllDisplay
            // on and a DFP present, that test also runs UpdateCurrentAndSupportedScaling,
            // refreshing the two scaling fields as a side effect.
            tbScalingOption.Text = Utils.LoadResource("UIHotKeyScaling");
            //Display scalling menu will be enabled based on supported option and if it hiden by all above options then display scaling menu will be hidden. 
            if (IsPanelFittingMenuSupported())
            {
                btnScalingOption.Visibility = System.Windows.Visibility.Visible;
            }

            else if(tbScalingOption.Text.Equals("") || !IsPanelFittingMenuSupported())
                btnScalingOption.Visibility = System.Windows.Visibility.Collapsed;

            // Stereo 3D needs two things: IsS3DSupported must find a display whose S3D caps query
            // succeeds, and IsS3DOptionCurrent must report side-by-side, top-bottom or non-stereo
            // as current on some path. Supported with none of these current collapses the entry.
            tbS3DOption.Text = Utils.LoadResource("UIHotKeyS3D");
            //Display Stereo 3D menu will be enabled based on supported option and if it hiden by all above options then display stereo 3D menu will be hidden. 
            bool bIsSidebySideCurrent = false, bIsTopBottomCurrent = false, bNonS3Dcurrent = false;

            // The three flags start false because IsS3DOptionCurrent only ever sets them to true.
            IsS3DOptionCurrent(ref bIsSidebySideCurrent, ref bIsTopBottomCurrent, ref bNonS3Dcurrent);
            
            if (IsS3DSupported())
            {
                if (bIsSidebySideCurrent || bIsTopBottomCurrent || bNonS3Dcurrent)
                    btnS3DOption.Visibility = System.Windows.Visibility.Visible;
                else
                    btnS3DOption.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (tbS3DOption.Text.Equals("") || !IsS3DSupported())
                btnS3DOption.Visibility = System.Windows.Visibility.Collapsed;

            //Add event handler for enter and leave display menu option wth toggle button.
            btnDisplayOption.MouseEnter += new MouseEventHandler(btnDisplayOption_MouseEnter);
            // Hovering an entry puts its resource text into tbMenuDescription and unchecks the
            // other two entries; leaving it clears the text.
            btnDisplayOption.MouseLeave += new MouseEventHandler(btnDisplayOption_MouseLeave);

            //Add event handler for enter and leave scaling menu option wth toggle button.
            btnScalingOption.MouseEnter += new MouseEventHandler(btnScalingOption_MouseEnter);
            btnScalingOption.MouseLeave += new MouseEventHandler(btnScalingOption_MouseLeave);

            //Add event handler for enter and leave S3D menu option wth toggle button.
            btnS3DOption.MouseEnter += new MouseEventHandler(btnS3DOption_MouseEnter);
            btnS3DOption.MouseLeave += new MouseEventHandler(btnS3DOption_MouseLeave);


            // Keyboard focus mirrors hover: focusing one entry unchecks the other two, so moving
            // with Tab leaves only one entry looking selected.
            btnDisplayOption.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(btnDisplayOption_GotKeyboardFocus);
            btnDisplayOption.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(btnDisplayOption_LostKeyboardFocus);

            btnScalingOption.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(btnScalingOption_GotKeyboardFocus);
            btnScalingOption.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(btnScalingOption_LostKeyboardFocus);

            btnS3DOption.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(btnS3DOption_GotKeyboardFocus);
            btnS3DOption.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(btnS3DOption_LostKeyboardFocus);

            // The welcome page has no previous page, so the back button is collapsed.
            btnWizardBack.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Acts only while the button is a tab stop; the other two menu toggles are unchecked so
        /// focus and check state agree.
        /// </summary>
        void btnDisplayOption_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (btnDisplayOption.IsTabStop)
            {
                this.btnScalingOption.IsChecked = false;
                this.btnS3DOption.IsChecked = false;
            }
        }

        void btnDisplayOption_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {

        }

        /// <summary>
        /// Same rule as the display entry: focus on scaling unchecks the display and S3D toggles.
        /// </summary>
        void btnScalingOption_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (btnScalingOption.IsTabStop)
            {
                this.btnDisplayOption.IsChecked = false;
                this.btnS3DOption.IsChecked = false;
            }
        }

        void btnScalingOption_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {

        }

        /// <summary>
        /// Same rule again: focus on S3D unchecks the display and scaling toggles.
        /// </summary>
        void btnS3DOption_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (btnS3DOption.IsTabStop)
            {
                this.btnDisplayOption.IsChecked = false;
                this.btnScalingOption.IsChecked = false;
            }
        }

        void btnS3DOption_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {

        }

        /// <summary>
        /// Function to clear the menu description text when mouse leaves on display menu option.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnDisplayOption_MouseLeave(object sender, MouseEventArgs e)
        {
            // Clearing on leave keeps the hover text from staying on screen after the pointer
            // moves off the entry.
            tbMenuDescription.Text = "";
        }

        /// <summary>
        /// Function to clear the menu description text when mouse leaves on scaling menu option.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnScalingOption_MouseLeave(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
        }

        /// <summary>
        /// Function to clear the menu description text when mouse leaves on stereo 3D menu option.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnS3DOption_MouseLeave(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
        }

        /// <summary>
        /// Function to set the menu description text when mouse entered on stereo 3D menu option.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnS3DOption_MouseEnter(object sender, MouseEventArgs e)
        {
            // The text is loaded from resources on every hover; the other two menu toggles are
            // unchecked so only the hovered one looks selected.
            tbMenuDescription.Text = Utils.LoadResource("TT_Options_UIHotkeyMgr_S3D");
            this.btnDisplayOption.IsChecked = false;
            this.btnScalingOption.IsChecked = false;
        }

        /// <summary>
        /// Function to set the menu description text when mouse entered on scaling menu option.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnScalingOption_MouseEnter(object sender, MouseEventArgs e)
        {
            // Same as the S3D hover, with the scaling tooltip text and the display and S3D toggles
            // unchecked.
            tbMenuDescription.Text = Utils.LoadResource("TT_Options_UIHotkeyMgr_Scaling");
            this.btnDisplayOption.IsChecked = false;
            this.btnS3DOption.IsChecked = false;
        }

        /// <summary>
        /// Function to set the menu description text when mouse entered on display menu option.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnDisplayOption_MouseEnter(object sender, MouseEventArgs e)
        {
            // Same as the S3D hover, with the display tooltip text and the scaling and S3D toggles
            // unchecked.
            tbMenuDescription.Text = Utils.LoadResource("TT_Options_UIHotkeyMgr_Display");
            this.btnScalingOption.IsChecked = false;
            this.btnS3DOption.IsChecked = false;
        }

        /// <summary>
        /// Function to set the menu description as empty.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClearMenuDescription(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
        }

        /// <summary>
        /// Function to check the Scaling supported Current settings.
        /// </summary>
        public void UpdateCurrentAndSupportedScaling()
        {
            // GetConfiguration fills this topology with the path count, operation mode and, for
            // each path, its ordinal, target device, current mode and desktop rectangle, which the
            // loop below reads.
            CDisplayConfig.CTopology cfgCurrent = new CDisplayConfig.CTopology();

            CDevice pDevice = new CDevice();
            CDisplayConfig cDisplayConfig = new CDisplayConfig();
            cDisplayConfig.GetAvailableDevices(ref pDevice); //Get the display device available(placed in pDevice)
            // Get current config
            if (cDisplayConfig != null)
                cDisplayConfig.GetConfiguration(ref cfgCurrent); // Get the current display configuration(placed in cfgCurrent) 

            // Get Current Supported Scaling option
            bool bPrimary = false, bSecondary = false, bTertiary = false;    // Checking if for Disaply Combinations Primary, Secondary and Tertiary have already been processed
            
            Int32 nIndex;
            // One CAspectOptions request is reused for every path; each pass overwrites its
            // device, mode, operation-mode and index fields before GetAspectRatioSettings reads
            // it, so nothing from the previous path is relied on.
            CDisplayConfig.CAspectOptions PARAsupportedopt = new CDisplayConfig.CAspectOptions(); // Saves areaspect options supported by the display (refer os_intf.h)
            //Let us zero out the variables first
            currentScalingOptions = 0;
            // Both sets are rebuilt from zero on each call, so a display whose options went away
            // drops out of supportedScalingOptions.
            supportedScalingOptions = 0;

            nIndex = 0;
            // Outer walk over the active paths. When IsSPSD, IsTwin or IsCloneOrCollage is set,
            // every path with a known ordinal is queried; in extended mode the first pass finds
            // the display under the cursor and later passes add each remaining ordinal once. Paths
            // at index 4 or above are never queried.
            for (; cfgCurrent != null && nIndex < cfgCurrent.U32NumOfPaths; nIndex++)    // Get desktop config 
            {
                // In these modes the primary path counts as current: it sets bCurrentFocus so its
                // current aspect option is kept, while secondary and tertiary paths only add
                // supported bits.
                if (cfgCurrent.OpMode.IsSPSD == true || cfgCurrent.OpMode.IsTwin == true ||
                                                        cfgCurrent.OpMode.IsCloneOrCollage == true)
                {   //bug 25276
                    // A path whose ordinal is not primary, secondary or tertiary ends the whole
                    // method at once, keeping only the bits gathered from earlier paths.
                    if (cfgCurrent.PathInfo[nIndex].EImpOrdinal == (CDisplayConfig.Imp_Ordinal)CUIImpOrdinal.UI_IMP_PRIMARY)
                    {
                        bPrimary = true;
                        bCurrentFocus = true;

                    }
                    else if (cfgCurrent.PathInfo[nIndex].EImpOrdinal == (CDisplayConfig.Imp_Ordinal)CUIImpOrdinal.UI_IMP_SECONDARY)
                    {
                        bSecondary = true;
                    }
                    else if (cfgCurrent.PathInfo[nIndex].EImpOrdinal == (CDisplayConfig.Imp_Ordinal)CUIImpOrdinal.UI_IMP_TERTIARY)
                    {
                        bTertiary = true;
                    }
                    else //impression is unknown
                        return;    // Nothing to do

                    // Copies this path's device id, resolution, refresh rate, depth, interlace
                    // flag and the topology's device count and view type into the shared request;
                    // u16DeviceIndex and Views.Devices[nIndex] tie the request to this path's
                    // index.
                    PARAsupportedopt.curDevice.U32DeviceID = cfgCurrent.PathInfo[nIndex].TargetDevice.U32DeviceID;
                    PARAsupportedopt.currentMode.U16HzRes = cfgCurrent.PathInfo[nIndex].currentMode.U16HzRes;
                    PARAsupportedopt.currentMode.U16VtRes = cfgCurrent.PathInfo[nIndex].currentMode.U16VtRes;
                    PARAsupportedopt.OpMode.U16NActiveDevices = cfgCurrent.OpMode.U16NActiveDevices;
                    PARAsupportedopt.OpMode.ViewType = cfgCurrent.OpMode.ViewType;
                    PARAsupportedopt.u16DeviceIndex = (ushort)nIndex;
                    PARAsupportedopt.currentMode.U16RefreshRate = cfgCurrent.PathInfo[nIndex].currentMode.U16RefreshRate;
                    PARAsupportedopt.currentMode.U16PixelDepth = cfgCurrent.PathInfo[nIndex].currentMode.U16PixelDepth;
                    PARAsupportedopt.currentMode.BInterlaceFlag = cfgCurrent.PathInfo[nIndex].currentMode.BInterlaceFlag;
                    PARAsupportedopt.Views.Devices[nIndex].U32DeviceID = cfgCurrent.PathInfo[nIndex].TargetDevice.U32DeviceID;

                }
                else if (cfgCurrent.OpMode.IsExtended == true)
                {
                    // HotkeyUIPreview.GetCursorPos fills point with the cursor position, which is
                    // compared below against each path's desktop rectangle to pick the display
                    // that counts as current.
                    System.Drawing.Point point;
                    point = new System.Drawing.Point();
                    HotkeyUIPreview.GetCursorPos(ref point);

                    // In extended mode the first pass, while no ordinal has been taken, looks
                    // for the display under the cursor.
                    if (!bPrimary && !bSecondary && !bTertiary)
                    {
                        // The inner scan restarts at 0 and stops at the first path whose rectangle
                        // contains the cursor, with inclusive bounds on all four sides; a hit with
                        // an unknown ordinal is skipped and the scan goes on. If no rectangle
                        // contains the cursor, no flag is set and nothing is queried.
                        nIndex = 0;
                        for (; cfgCurrent != null && nIndex < cfgCurrent.U32NumOfPaths; nIndex++)
                        {
                            if ((point.X >= cfgCurrent.PathInfo[nIndex].Position.ILeft && point.X <= cfgCurrent.PathInfo[nIndex].Position.IRight) &&
                                (point.Y >= cfgCurrent.PathInfo[nIndex].Position.ITop && point.Y <= cfgCurrent.PathInfo[nIndex].Position.IBottom))
                            {
                                // bCurrentFocus is set before the ordinal test, so the aspect
                                // query for this hit keeps its current option.
                                bCurrentFocus = true;

                                if (cfgCurrent.PathInfo[nIndex].EImpOrdinal == (CDisplayConfig.Imp_Ordinal)CUIImpOrdinal.UI_IMP_PRIMARY)
                                {
                                    bPrimary = true;
                                }
                                else if (cfgCurrent.PathInfo[nIndex].EImpOrdinal == (CDisplayConfig.Imp_Ordinal)CUIImpOrdinal.UI_IMP_SECONDARY)
                                {
                                    bSecondary = true;
                                }
                                else if (cfgCurrent.PathInfo[nIndex].EImpOrdinal == (CDisplayConfig.Imp_Ordinal)CUIImpOrdinal.UI_IMP_TERTIARY)
                                {
                                    bTertiary = true;
                                }
                                else
                                {
                                    continue;    // Nothing to do
                                }
                                PARAsupportedopt.curDevice.U32DeviceID = cfgCurrent.PathInfo[nIndex].TargetDevice.U32DeviceID;
                                PARAsupportedopt.currentMode.U16HzRes = cfgCurrent.PathInfo[nIndex].currentMode.U16HzRes;
                                PARAsupportedopt.currentMode.U16VtRes = cfgCurrent.PathInfo[nIndex].currentMode.U16VtRes;
                                PARAsupportedopt.OpMode.U16NActiveDevices = cfgCurrent.OpMode.U16NActiveDevices;
                                PARAsupportedopt.OpMode.ViewType = cfgCurrent.OpMode.ViewType;
                                PARAsupportedopt.u16DeviceIndex = (ushort)nIndex;
                                PARAsupportedopt.currentMode.U16RefreshRate = cfgCurrent.PathInfo[nIndex].currentMode.U16RefreshRate;
                                PARAsupportedopt.currentMode.U16PixelDepth = cfgCurrent.PathInfo[nIndex].currentMode.U16PixelDepth;
                                PARAsupportedopt.currentMode.BInterlaceFlag = cfgCurrent.PathInfo[nIndex].currentMode.BInterlaceFlag;
                                PARAsupportedopt.Views.Devices[nIndex].U32DeviceID = cfgCurrent.PathInfo[nIndex].TargetDevice.U32DeviceID;
                                // Setting nIndex to -1 lets the query below run for this path (-1
                                // is under the limit of 4) and makes the outer loop's nIndex++
                                // restart at 0. Example with two displays and the cursor on the
                                // secondary at index 1: the first pass queries index 1 and takes
                                // its current option; the next passes add path 0's supported bits
                                // as primary and skip index 1 as an already seen secondary.
                                nIndex = -1;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Once the display under the cursor is taken, each other ordinal is taken
                        // once to gather its supported bits; repeated ordinals are skipped.
                        if (cfgCurrent.PathInfo[nIndex].EImpOrdinal == (CDisplayConfig.Imp_Ordinal)CUIImpOrdinal.UI_IMP_PRIMARY)
                        {
                            // A continue here skips both the query and the bCurrentFocus reset for
                            // this path, so each ordinal contributes only once.
                            if (bPrimary)
                                continue;   // Already processed
                            bPrimary = true;
                        }
                        else if (cfgCurrent.PathInfo[nIndex].EImpOrdinal == (CDisplayConfig.Imp_Ordinal)CUIImpOrdinal.UI_IMP_SECONDARY)
                        {
                            if (bSecondary)
                                continue;   // Already processed
                            bSecondary = true;
                        }
                        else if (cfgCurrent.PathInfo[nIndex].EImpOrdinal == (CDisplayConfig.Imp_Ordinal)CUIImpOrdinal.UI_IMP_TERTIARY)
                        {
                            if (bTertiary)
                                continue;   // Already processed
                            bTertiary = true;
                        }
                        else
                        {
                            continue;    // Nothing to do
                        }

                        // Same request fill as above; bCurrentFocus is false in these passes, so
                        // these paths only widen supportedScalingOptions.
                        PARAsupportedopt.curDevice.U32DeviceID = cfgCurrent.PathInfo[nIndex].TargetDevice.U32DeviceID;
                        PARAsupportedopt.currentMode.U16HzRes = cfgCurrent.PathInfo[nIndex].currentMode.U16HzRes;
                        PARAsupportedopt.currentMode.U16VtRes = cfgCurrent.PathInfo[nIndex].currentMode.U16VtRes;
                        PARAsupportedopt.OpMode.U16NActiveDevices = cfgCurrent.OpMode.U16NActiveDevices;
                        PARAsupportedopt.OpMode.ViewType = cfgCurrent.OpMode.ViewType;
                        PARAsupportedopt.u16DeviceIndex = (ushort)nIndex;

                        PARAsupportedopt.currentMode.U16RefreshRate = cfgCurrent.PathInfo[nIndex].currentMode.U16RefreshRate;
                        PARAsupportedopt.currentMode.U16PixelDepth = cfgCurrent.PathInfo[nIndex].currentMode.U16PixelDepth;
                        PARAsupportedopt.currentMode.BInterlaceFlag = cfgCurrent.PathInfo[nIndex].currentMode.BInterlaceFlag;
                        PARAsupportedopt.Views.Devices[nIndex].U32DeviceID = cfgCurrent.PathInfo[nIndex].TargetDevice.U32DeviceID;
                    }
                }

                // Bug 18354 & 18364: Get for 'all three' impressions
                if (bPrimary || bSecondary || bTertiary)
                {
                    // Guard against MAX_ACTIVE_DISPLAYS (4): paths at index 4 and above are not
                    // queried, while the -1 left after the cursor hit passes.
                    if (nIndex < MAX_ACTIVE_DISPLAYS)
                    {
                        // The two aspect fields read next come back in PARAsupportedopt from this
                        // call for the path it describes.
                        cDisplayConfig.GetAspectRatioSettings(ref PARAsupportedopt);

                        //determine current scaling

                        if (bCurrentFocus && PARAsupportedopt.u32CurrentAspectOption != 0)
                            currentScalingOptions = PARAsupportedopt.u32CurrentAspectOption;
                        // Supported bits accumulate with OR: a path offering 0x1 and 0x2 and
                        // another offering 0x2 and 0x4 give 0x7. A current value of 0 from the
                        // focused path leaves currentScalingOptions at 0.
                        supportedScalingOptions |= PARAsupportedopt.u32SupportedAspectOption;

                    }
                }
                // Cleared after each pass that reaches this point so that only the path which set
                // it supplies currentScalingOptions.
                bCurrentFocus = false;
            }//for

        }

        /// <summary>
        /// Function to get the Current display option device Ids which merge the device which are active display option.
        /// </summary>
        /// <returns></returns>
        public uint IsActiveCurrentDisplayOption()
        {

            // Returns the device id of the display that counts as current: the first primary path
            // when IsSPSD, IsTwin or IsCloneOrCollage is set, or the path under the cursor in
            // extended mode when its ordinal is primary, secondary or tertiary.
            CDisplayConfig.CTopology cfgCurrent = new CDisplayConfig.CTopology();

            CDisplayConfig cDisplayConfig = new CDisplayConfig();
            if (cDisplayConfig != null)
                cDisplayConfig.GetConfiguration(ref cfgCurrent);

            Int32 nIndx;

            if (cfgCurrent.OpMode.IsSPSD == true || cfgCurrent.OpMode.IsTwin == true || cfgCurrent.OpMode.IsCloneOrCollage == true)
            {
                // The first path with the primary ordinal wins; secondary and tertiary paths are
                // ignored in these modes.
                for (nIndx = 0; (nIndx < cfgCurrent.U32NumOfPaths); nIndx++)
                {
                    //find out which pipe is primary & if spanning, then secondary
                    if (cfgCurrent.PathInfo[nIndx].EImpOrdinal == (CDisplayConfig.Imp_Ordinal)CUIImpOrdinal.UI_IMP_PRIMARY)
                        return cfgCurrent.PathInfo[nIndx].TargetDevice.U32DeviceID;
                }//for            
            }
            else if (cfgCurrent.OpMode.IsExtended == true)
            {
                System.Drawing.Point point;
                point = new System.Drawing.Point();

                HotkeyUIPreview.GetCursorPos(ref point);

                // Inclusive rectangle test in path order; if two rectangles share an edge
                // coordinate and the cursor lies on it, the lower index is returned.
                for (nIndx = 0; nIndx < cfgCurrent.U32NumOfPaths; nIndx++)
                {
                    // Check if the Mouse cursor is locaated in this rectangle
                    if ((point.X >= cfgCurrent.PathInfo[nIndx].Position.ILeft && point.X <= cfgCurrent.PathInfo[nIndx].Position.IRight) &&
                        (point.Y >= cfgCurrent.PathInfo[nIndx].Position.ITop && point.Y <= cfgCurrent.PathInfo[nIndx].Position.IBottom))
                    {
                        if ((cfgCurrent.PathInfo[nIndx].EImpOrdinal == (CDisplayConfig.Imp_Ordinal)CUIImpOrdinal.UI_IMP_PRIMARY))
                            return cfgCurrent.PathInfo[nIndx].TargetDevice.U32DeviceID;

                        else if ((cfgCurrent.PathInfo[nIndx].EImpOrdinal == (CDisplayConfig.Imp_Ordinal)CUIImpOrdinal.UI_IMP_SECONDARY))
                            return cfgCurrent.PathInfo[nIndx].TargetDevice.U32DeviceID;

                        else if ((cfgCurrent.PathInfo[nIndx].EImpOrdinal == (CDisplayConfig.Imp_Ordinal)CUIImpOrdinal.UI_IMP_TERTIARY))
                            return cfgCurrent.PathInfo[nIndx].TargetDevice.U32DeviceID;

                    }
                }//for
            }
            // Zero covers no match, an unknown ordinal under the cursor, and an operation mode
            // with none of the four flags set.
            return 0;
        }

        /// <summary>
        /// Function to identify whether the device is HDMI or Not.
        /// </summary>
        /// <param name="DeviceId"></param>
        /// <returns></returns>
        private Boolean IsThisHDMIDevice(UInt32 DeviceId)
        {

            // Only the target device id is set before the query; the result is true only when
            // GetDisplayDeviceInfo succeeds and reports bIsHDMIDevice.
            CDisplayConfig.CDeviceInfo sDevInfo = new CDisplayConfig.CDeviceInfo();
            CDisplayConfig.CSystemConfig sCfg = new CDisplayConfig.CSystemConfig();
            CDisplayConfig cDisplayConfig = new CDisplayConfig();

            sDevInfo.DisplayDev.U32DeviceID = DeviceId;

            if (cDisplayConfig.GetDisplayDeviceInfo(ref sDevInfo) && sDevInfo.bIsHDMIDevice)
                return true;

            return false;
        }

        /// <summary>
        /// This function judges the connected device is CRT or not.
        /// </summary>
        /// <returns></returns>
        public bool IsCRToptionSupported()
        {
            // Each of these device tests reads the available-device mask into a fresh CDevice, so
            // the answer follows the hardware at the moment of the call.
            CDevice pDevice = new CDevice();
            CDisplayInfo displayInfo = new CDisplayInfo();
            if (pDevice != null && displayInfo != null)
                displayInfo.GetAvailableDevices(ref pDevice);

            bool bisCRT = false;
            try
            {
                // An exception from the test is shown through Errors.ErrorMessageBox and the
                // method returns false.
                if (pDevice.IsCRT())
                    bisCRT = true;
                else
                    bisCRT = false;
            }
            catch (Exception e)
            {
                Errors.ErrorMessageBox(e.ToString(), e);
            }
            return bisCRT;
        }

        /// <summary>
        /// This function judges the connected device is LFP(eDP/Mipi ) or not.
        /// </summary>
        /// <returns></returns>

        public bool IsLFPoptionSupported()
        {
            CDevice pDevice = new CDevice();
            CDisplayInfo displayInfo = new CDisplayInfo();
            if (pDevice != null && displayInfo != null)
                displayInfo.GetAvailableDevices(ref pDevice);

            bool bisLFP = false;
            try
            {
                // Same pattern as the CRT test, using the mask's LFP check; a failure is reported
                // and gives false.
                if (pDevice.IsLFP())
                    bisLFP = true;
                else
                    bisLFP = false;
            }
            catch (Exception e)
            {
                Errors.ErrorMessageBox(e.ToString(), e);
            }
            return bisLFP;
        }

        /// <summary>
        /// This function judges the connected device is Non-HDMI DFP(DP/UDI/iDP/USB) display device or not.
        /// </summary>
        /// <returns></returns>
        public bool IsDFPoptionSupported()
        {
            CDevice pDevice = new CDevice();
            CDisplayInfo displayInfo = new CDisplayInfo();
            if (pDevice != null && displayInfo != null)
                displayInfo.GetAvailableDevices(ref pDevice);

            bool bisDFP = false;
            try
            {
                // Same pattern, using IsNonHDMIDFP, so an HDMI-only DFP mask gives false here.
                if (pDevice.IsNonHDMIDFP())
                    bisDFP = true;
                else
                    bisDFP = false;
            }
            catch (Exception e)
            {
                Errors.ErrorMessageBox(e.ToString(), e);
            }
            return bisDFP;
        }

        /// <summary>
        /// Gets the DFP display ids
        /// </summary>
        /// <param name="IsHDMI"> flag if passed as true,will get the DFP HDMI display ids or else gets the DFP Non-HDMI display ids </param>
        /// <returns></returns>
        public List<UInt32> GetDFPDisplays(Boolean IsHDMI)
        {
            // The list holds the DFP ids whose HDMI flag equals IsHDMI; it stays empty unless the
            // mask has a DFP and both the configuration and available-device queries succeed.
            List<UInt32> DeviceIds = new List<uint>();
            CDevice pDevice = new CDevice();
            CDisplayConfig.CDeviceInfo devInfo = new CDisplayConfig.CDeviceInfo();
            CDisplayConfig.CSystemConfig cfg = new CDisplayConfig.CSystemConfig();
            CDisplayConfig cDisplayConfig = new CDisplayConfig();
            Boolean bSysConfig = false, bgetAvailableDevices = false;
            int bitsSet = 1;

            if (cDisplayConfig != null)
            {
                bSysConfig = cDisplayConfig.GetConfiguration(ref cfg);
                bgetAvailableDevices = cDisplayConfig.GetAvailableDevices(ref pDevice);
            }


            if (pDevice.IsDFP())
            {
                if (bgetAvailableDevices)
                    if (bSysConfig)
                    {

                        // Only the low 16 bits of the mask are examined, and each set bit is
                        // queried on its own as a single-bit id.
                        for (int i = 0; i < 16; i++)
                        {
                            bitsSet = 1 << i;
                            Int64 bitsAnd = (pDevice.U32DeviceID & bitsSet);

                            if (0 != bitsAnd)
                            {
                                devInfo.DisplayDev.U32DeviceID = (UInt32)bitsSet;
                                if (devInfo != null)
                                {
                                    Boolean bGetDispDevInfos = cDisplayConfig.GetDisplayDeviceInfo(ref devInfo);
                                    if (bGetDispDevInfos)
                                        if (IsHDMI == devInfo.bIsHDMIDevice)
                                        {
                                            // As long as the query leaves the id as set above,
                                            // only bits 0x0100 to 0x0800 can add an entry, each
                                            // adding itself. Example: mask 0x0300 with both
                                            // devices non-HDMI and IsHDMI false gives [0x0100,
                                            // 0x0200]; a matching bit 0x1000 adds nothing.
                                            if ((devInfo.DisplayDev.U32DeviceID & 0x0100u) != 0)
                                                DeviceIds.Add(0x0100u);
                                            else if ((devInfo.DisplayDev.U32DeviceID & 0x0200u) != 0)
                                                DeviceIds.Add(0x0200u);
                                            else if ((devInfo.DisplayDev.U32DeviceID & 0x0400u) != 0)
                                                DeviceIds.Add(0x0400u);
                                            else if ((devInfo.DisplayDev.U32DeviceID & 0x0800u) != 0)
                                                DeviceIds.Add(0x0800u);
                                        }
                                }
                            }
                        }

                    }
            }
            return DeviceIds;
        }

        /// <summary>
        /// This function judge the connected device is HDMI or not.
        /// </summary>
        /// <returns></returns>
        public bool IsHDMIoptionSupported()
        {
            CDevice pDevice = new CDevice();
            CDisplayInfo displayInfo = new CDisplayInfo();
            CDisplayConfig.CDeviceInfo sDispInfo = new CDisplayConfig.CDeviceInfo();

            if (pDevice != null && displayInfo != null)
                displayInfo.GetAvailableDevices(ref pDevice);

            bool bisHDMI = false;
            try
            {
                // Same pattern as the CRT test, using the mask's HDMI check; sDispInfo is not part
                // of the result.
                if (pDevice.IsHDMI())
                    bisHDMI = true;
                else
                    bisHDMI = false;
            }
            catch (Exception e)
            {
                Errors.ErrorMessageBox(e.ToString(), e);
            }
            return bisHDMI;
        }

        /// <summary>
        /// This function judges the connected device is CRT or LFP or DFP or CVBS/Ext TV or not.
        /// </summary>
        /// <returns></returns>
        public bool IsDisplaySwitchingMenuSupported()
        {
            CDevice pDevice = new CDevice();
            CDisplayInfo displayInfo = new CDisplayInfo();
            if (pDevice != null && displayInfo != null)
                displayInfo.GetAvailableDevices(ref pDevice);

            bool bRet = false;
            try
            {

                // Any one of CRT, LFP, DFP or TV in the available-device mask is enough to offer
                // the display menu.
                if (pDevice.IsCRT() || pDevice.IsLFP() || pDevice.IsDFP() || pDevice.IsTV())
                    bRet = true;
                else
                    bRet = false;
            }
            catch (Exception e)
            {
                Errors.ErrorMessageBox(e.ToString(), e);
            }
            return bRet;
        }

        /// <summary>
        /// This function judges the scaling or panel fitting is supported or not.
        /// </summary>
        /// <returns></returns>
        public bool IsPanelFittingMenuSupported()
        {
            CDevice pDevice = new CDevice();
            CDisplayInfo displayInfo = new CDisplayInfo();
            if (pDevice != null && displayInfo != null)
                displayInfo.GetAvailableDevices(ref pDevice);

            bool bRet = false;
            try
            {
                // With ExpansionAllDisplay on, CRT, LFP or TV enables scaling at once, and a DFP
                // enables it only when UpdateCurrentAndSupportedScaling finds at least one
                // supported aspect bit. bRet is only ever set to true here, so a DFP with no bits
                // does not undo an earlier true.
                if (IsScalingHKeyMultiDisp())
                {
                    if (pDevice.IsCRT() || pDevice.IsLFP() || pDevice.IsTV())
                        bRet = true;
                    if (pDevice.IsDFP())
                    {
                        UpdateCurrentAndSupportedScaling();
                        if (supportedScalingOptions != 0)
                            bRet = true;
                    }
                }
                else
                {   /*In single display case hot key scaling should work in DFP devices.*/
                    // Here only the DFP test decides; a CRT, LFP or TV alone leaves the result
                    // false.
                    if (pDevice.IsDFP())
                        bRet = true;
                }
            }
            catch (Exception e)
            {
                Errors.ErrorMessageBox(e.ToString(), e);
            }
            return bRet;
        }

        /// <summary>
        /// This function judges the scaling key is enabled for the all active displays or the bPrimary is showed only in extended mode.
        /// </summary>
        /// <returns></returns>
        public bool IsScalingHKeyMultiDisp()
        {
            bool bRet = false;
            try
            {
                // Registry.GetValue returns the default 1 when the value name is missing, so a
                // missing value counts as on; it returns null when the key is missing, which
                // counts as off. A stored integer other than 1 is off, and a non-integer value
                // makes the cast throw, which is reported and gives false.
                object ExpansionAllDisplay = Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Intel\\Display\\igfxcui\\hkcmd", "ExpansionAllDisplay", 1);

                if (ExpansionAllDisplay != null)
                {
                    if (1 == (int)ExpansionAllDisplay)
                        bRet = true;
                    else
                        bRet = false;
                }
            }
            catch (Exception e)
            {
                Errors.ErrorMessageBox(e.ToString(), e);
            }
            return bRet;
        }

        /// <summary>
        /// This function is to know that the Side By Side, Top-Bottom and Non S3D options in frame packed S3D are current or not.
        /// </summary>
        /// <param name="bSidebySideCurrent"></param>
        /// <param name="bTopBottomCurrent"></param>
        /// <param name="bNonS3Dcurrent"></param>
        public void IsS3DOptionCurrent(ref bool bSidebySideCurrent, ref bool bTopBottomCurrent, ref bool bNonS3Dcurrent)
        {
            // Flags are only ever set to true here, never cleared, so callers must start them at
            // false.
            CDisplayConfig.CTopology cfgCurrent = new CDisplayConfig.CTopology();

            CDisplayConfig cDisplayConfig = new CDisplayConfig();
            if (cDisplayConfig != null)
                cDisplayConfig.GetConfiguration(ref cfgCurrent);

            int nIndex;

            nIndex = 0;

            // Walks the paths until one whose caps report BSupportsS3DLRFrames has side-by-side,
            // top-bottom or non-stereo as its current format; that path sets exactly one flag and
            // ends the walk. A path with another current format does not stop it.
            while (cfgCurrent != null && nIndex < cfgCurrent.U32NumOfPaths)
            {
                CDisplayConfig.CS3DCaps s3dCaps = new CDisplayConfig.CS3DCaps();
                //Query Stereo 3D High Level Capabilities
                s3dCaps.DisplayDev.U32DeviceID = cfgCurrent.PathInfo[nIndex].TargetDevice.U32DeviceID;
                // A failed caps query moves on to the next path without setting anything.
                if (cDisplayConfig.GetS3DCaps(ref s3dCaps))
                {
                    if (s3dCaps.BSupportsS3DLRFrames)
                    {
                        //Check for the current as stored in registry
                        if (s3dCaps.eCurrentS3DFormat == eCUIS3DFormat.eS3DSideBySide)
                            bSidebySideCurrent = true;
                        else if (s3dCaps.eCurrentS3DFormat == eCUIS3DFormat.eS3DTopBottom)
                            bTopBottomCurrent = true;
                        else if (s3dCaps.eCurrentS3DFormat == eCUIS3DFormat.eS3DNonStereo)
                            bNonS3Dcurrent = true;

                        if (bSidebySideCurrent || bTopBottomCurrent || bNonS3Dcurrent)
                            break;
                    }
                }
                nIndex++;
            }
        }

        /// <summary>
        /// This function is to know that the Side By Side and Top-Bottom options in frame packed S3D are supported or not.
        /// </summary>
        /// <param name="bIsTopBottomSupported"></param>
        /// <param name="bIsSidebySideSupported"></param>
        public void IsS3DOptionSupported(ref bool bIsTopBottomSupported, ref Boolean bIsSidebySideSupported)
        {
            CDisplayConfig.CTopology cfgCurrent = new CDisplayConfig.CTopology();
            CDisplayConfig cDisplayConfig = new CDisplayConfig();
            int nIndex;
            // Set when a path yields either format, ending the outer walk after that path.
            Boolean bS3DSupportFound = false;

            if (cDisplayConfig != null)
                cDisplayConfig.GetConfiguration(ref cfgCurrent);

            //Get Current and Desired configuration for devices
            nIndex = 0;

            while (cfgCurrent != null && nIndex < cfgCurrent.U32NumOfPaths)
            {
                CDisplayConfig.CS3DCaps s3dCaps = new CDisplayConfig.CS3DCaps();
                //Query Stereo 3D High Level Capabilities
                s3dCaps.DisplayDev.U32DeviceID = cfgCurrent.PathInfo[nIndex].TargetDevice.U32DeviceID;
                if (cDisplayConfig.GetS3DCaps(ref s3dCaps))
                {
                    if (s3dCaps.BSupportsS3DLRFrames)
                    {
                        for (int i = 0; i < s3dCaps.S3DModelist.Count; i++)
                        {

                            // A mode-list entry matches on HDMI targets only when width, height
                            // and refresh rate all equal the current mode, but on non-HDMI DFP and
                            // LFP targets by refresh rate alone. Example: a current 1920x1080 at
                            // 60 on HDMI needs an entry with all three equal, while 60 on an LFP
                            // matches an entry of any size.
                            if ((cfgCurrent.PathInfo[nIndex].TargetDevice.IsHDMI() && s3dCaps.S3DModelist[i].U32ResWidth == Convert.ToUInt32(cfgCurrent.PathInfo[nIndex].currentMode.U16HzRes) &&
                                s3dCaps.S3DModelist[i].U32ResHeight == Convert.ToUInt32(cfgCurrent.PathInfo[nIndex].currentMode.U16VtRes) &&     // check for resolution also
                                s3dCaps.S3DModelist[i].U32RefreshRate == Convert.ToUInt32(cfgCurrent.PathInfo[nIndex].currentMode.U16RefreshRate)) ||
                            //Bug-24298 - check for Non-HDMI DFP
                                (cfgCurrent.PathInfo[nIndex].TargetDevice.IsNonHDMIDFP() && s3dCaps.S3DModelist[i].U32RefreshRate == Convert.ToUInt32(cfgCurrent.PathInfo[nIndex].currentMode.U16RefreshRate))
                                //Bug-28537 - check for LFP devices (eDP or MIPI)
                                || (cfgCurrent.PathInfo[nIndex].TargetDevice.IsLFP() && s3dCaps.S3DModelist[i].U32RefreshRate == Convert.ToUInt32(cfgCurrent.PathInfo[nIndex].currentMode.U16RefreshRate)))
                            {
                                // Only the first matching entry whose formats carry either bit is
                                // used: formats 0x00C0 set both flags, while 0x0040 sets
                                // top-bottom and stops the search even if a later entry has
                                // side-by-side. An entry with neither bit is passed over.
                                if ((s3dCaps.S3DModelist[i].U32GFXS3DFormats & TOP_BOTTOM) != 0)
                                    bIsTopBottomSupported = true;
                                if ((s3dCaps.S3DModelist[i].U32GFXS3DFormats & SIDE_BY_SIDE) != 0)
                                    bIsSidebySideSupported = true;

                                if (bIsTopBottomSupported || bIsSidebySideSupported)
                                {
                                    bS3DSupportFound = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (bS3DSupportFound)
                    break;

                nIndex++;
            }
        }

        /// <summary>
        /// This function judges the whether the playback  and robson playback is supported or not.
        /// </summary>
        /// <returns></returns>
        public bool IsS3DSupported()
        {
            // True as soon as GetS3DCaps succeeds for one of the first Utils.MAX_ACTIVE_DISPLAYS
            // configured displays; the returned caps, including BSupportsS3DLRFrames, are not
            // examined, and a failed GetConfiguration gives false.
            Boolean bS3DSupportedFound = false;
            CDisplayConfig cDisplayConfig = new CDisplayConfig();
            CDisplayConfig.CSystemConfig Cfg = new CDisplayConfig.CSystemConfig();
            Boolean bSuccess = cDisplayConfig.GetConfiguration(ref Cfg);

            if (bSuccess)
            {
                int nIndex;
                for (nIndex = 0; nIndex < Utils.MAX_ACTIVE_DISPLAYS; nIndex++)  // We want S3D to be enabled on only 1 monitor.
                {
                    CDisplayConfig.CS3DCaps s3dCaps = new CDisplayConfig.CS3DCaps();
                    s3dCaps.DisplayDev.U32DeviceID = Cfg.DispCfg[nIndex].DisplayDev.U32DeviceID;
                    if (cDisplayConfig.GetS3DCaps(ref s3dCaps))
                    {
                        //Atleast one device is Capable of S3D.Set the boolean to true.
                        bS3DSupportedFound = true;
                        break;
                    }
                }
            }

            return bS3DSupportedFound;
        }

        /// <summary>
        /// Message loop for this dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The static mainWindow points at the live window so other code can reach it after
            // load.
            mainWindow = this;
            // The static mainWindow is set first; Reset then shows the page for
            // selectedWizardBranch, which is welcome unless it was changed before the window
            // loaded.
            this.Reset(this.selectedWizardBranch);

            // In the constructor the window has no HwndSource yet; by the time Loaded fires it
            // does, so the hook is attached here and WndProc then sees raw messages such as
            // WM_DISPLAYCHANGE.
            IntPtr pTopWindHandle = ((HwndSource)HwndSource.FromVisual((Window)sender)).Handle;

            HwndSource source = HwndSource.FromHwnd(pTopWindHandle);
            source.AddHook(new HwndSourceHook(WndProc));

            // The timer is configured here but started only by ProcessDisplayChange; its 300 ms
            // delay places the refresh after the change, and the Tick handler stops it, so each
            // start gives one refresh.
            RefreshTimer.Interval = TimeSpan.FromMilliseconds(300);
            this.RefreshTimer.Tick += new EventHandler(this.OnElapsed_RefreshTimer);

            // A left-button press that bubbles up to the window starts DragMove, so the window can
            // be moved by dragging its background.
            this.MouseLeftButtonDown += new MouseButtonEventHandler((object sender1, MouseButtonEventArgs e1) => DragMove());
            
        }

        /// <summary>
        /// Function to set the wizard according to current branch.
        /// </summary>
        /// <param name="wizard"></param>
        void Reset(WizardBranch wizard)
        {
            // The flags start false because IsS3DOptionCurrent only sets them.
            bool bIsSidebySideCurrent = false, bIsTopBottomCurrent = false, bNonS3Dcurrent = false;
            
            switch (wizard)
            {
                case WizardBranch.DisplayWizard:

                    LoadDisplayPage();
                    break;

                case WizardBranch.ScalingWizard:

                    LoadScalingPage();
                    break;

                // The S3D page opens only when IsS3DSupported passes and some path reports a
                // current format; supported with no current format shuts the application down, and
                // unsupported leaves the window as it is.
                case WizardBranch.S3DWizard:
                    bIsSidebySideCurrent = false;
                    bIsTopBottomCurrent = false;
                    bNonS3Dcurrent = false;
                    IsS3DOptionCurrent(ref bIsSidebySideCurrent, ref bIsTopBottomCurrent, ref bNonS3Dcurrent);
                    if (IsS3DSupported())
                    {
                        if (bIsSidebySideCurrent || bIsTopBottomCurrent || bNonS3Dcurrent)
                        {
                            // The menu toggle is checked here, and LoadS3dPage then unchecks it
                            // and hides it with the other entries.
                            btnS3DOption.IsChecked = true;
                            LoadS3dPage();
                        }
                        else
                        {
                            System.Windows.Application.Current.Shutdown();
                        }
                    }
                    break;

                // None falls through to welcome: all three option panels are collapsed and the
                // welcome entries are rebuilt.
                case WizardBranch.None:

                case WizardBranch.welcome:
                    spDisplayPanel.Visibility = System.Windows.Visibility.Collapsed;
                    spScalingPanel.Visibility = System.Windows.Visibility.Collapsed;
                    spS3DPanel.Visibility = System.Windows.Visibility.Collapsed;

                    this.LoadWelcomePageStrings();
                    break;

                default:
                    break;
            }

            // When no option page remains visible there is nothing to go back to, so the back
            // button is hidden; this also covers the S3D branch when it showed nothing.
            if (spDisplayPanel.Visibility == System.Windows.Visibility.Collapsed
                && spScalingPanel.Visibility == System.Windows.Visibility.Collapsed
                && spS3DPanel.Visibility == System.Windows.Visibility.Collapsed)
            {
                btnWizardBack.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Windows message procedures responding to the various WM_Windows messages.
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <param name="handled"></param>
        /// <returns></returns>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Returning IntPtr.Zero with handled left false lets WPF go on processing every
            // message normally after this hook.
            switch (msg)
            {

                // Resolution and smart-frame changes start a refresh only when none is pending, so
                // a burst of them yields one rebuild.
                case WM_DISPLAYCHANGE:
                case Utils.WM_SMARTFRAME_MSG:
                    if (!IsDCInProcess)
                    {
                        IsDCInProcess = true;
                        ProcessDisplayChange();
                    }
                    break;

                // A device change sets the latch and requests a refresh even when one is already
                // pending.
                case WM_DEVICECHANGE:
                    IsDCInProcess = true;
                    ProcessDisplayChange();
                    break;
                // The wParam picks the page by WizardBranch number, for example 3 opens S3DWizard;
                // lParam is not read.
                case Utils.WM_CUIHOTKEY_RESET:
                    this.Reset((WizardBranch)(int)wParam);
                    break;

            }
            return IntPtr.Zero;

        }

        /// <summary>
        /// Function to process the display change event.
        /// </summary>
        public void ProcessDisplayChange()
        {
            // A refresh is scheduled only while one of the four panels is visible; otherwise the
            // timer is not started and IsDCInProcess keeps whatever value the caller set.
            if (System.Windows.Visibility.Visible == spWelcomePanel.Visibility ||         //Just added for showing all options based on current display Id.
                                                                        //Most common case when user is in HDMI extended and plug out the HDMI, options should be updated  
                System.Windows.Visibility.Visible == spDisplayPanel.Visibility ||
                 System.Windows.Visibility.Visible == spScalingPanel.Visibility ||
                  System.Windows.Visibility.Visible == spS3DPanel.Visibility)
            {
                try
                {
                    // If starting the timer throws, the message goes to the console and the latch
                    // is released so a later message can try again.
                    RefreshTimer.Start();
                }
                catch (Exception timerException)
                {
                    Console.WriteLine(timerException.Message);
                    IsDCInProcess = false;
                }
            }
        }

        /// <summary>
        /// Event to perform the task of refreshing the entire dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eArgs"></param>
        public void OnElapsed_RefreshTimer(Object sender, EventArgs eArgs)
        {
            try
            {
                // Stopping first makes the timer one-shot; the next display change starts it
                // again.
                RefreshTimer.Stop();

                switch (selectedWizardBranch)
                {
                    case WizardBranch.welcome:
                        this.LoadWelcomePageStrings();
                        break;
                    // The display page rereads the device lists through GetDisplayEditInfo before
                    // rebuilding its buttons, so added or removed displays show up with their
                    // current names.
                    case WizardBranch.DisplayWizard:
                        GetDisplayEditInfo();
                        this.LoadDisplayPage();
                        break;

                    case WizardBranch.ScalingWizard:
                        this.LoadScalingPage();
                        break;

                    case WizardBranch.S3DWizard:
                        this.LoadS3dPage();
                        break;
                }
                // The latch is cleared both here and in the catch, so a failed rebuild does not
                // block later display changes.
                IsDCInProcess = false;
            }
            catch (Exception e1)
            {
                IsDCInProcess = false;
                Errors.ErrorMessageBox(e1.ToString(), e1);
            }
        }

        /// <summary>
        /// Page to load the display page based on the display states.
        /// </summary>
        private void LoadS3dPage()
        {
            // All 22 display buttons are collapsed first so none stays visible from the display
            // page.
            btnDisplay1.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay2.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay3.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay4.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay5.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay6.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay7.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay8.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay9.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay10.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay11.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay12.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay13.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay14.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay15.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay16.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay17.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay18.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay19.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay20.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay21.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay22.Visibility = System.Windows.Visibility.Collapsed;

            // Unchecks the menu toggle that opened this page, including the check Reset set for
            // the S3D branch.
            btnS3DOption.IsChecked = false;

            //Set the title of hot key window depending on graphics is iris.
            MsgBoxTitle.Text = Settings.IsIrisGraphics()    ? Utils.LoadResource("UIHotkeyS3DPageNameForIris") 
                                                            : Utils.LoadResource("UIHotkeyS3DPageName");

            // Recording the S3D branch lets a later refresh rebuild this page.
            if(this.selectedWizardBranch != WizardBranch.S3DWizard)
                this.selectedWizardBranch = WizardBranch.S3DWizard;

            // The welcome entries and the other two panels are hidden so only the S3D panel
            // remains.
            if (btnDisplayOption.Visibility == System.Windows.Visibility.Visible)
                btnDisplayOption.Visibility = System.Windows.Visibility.Collapsed;
            if (btnScalingOption.Visibility == System.Windows.Visibility.Visible)
                btnScalingOption.Visibility = System.Windows.Visibility.Collapsed;
            if (btnS3DOption.Visibility == System.Windows.Visibility.Visible)
                btnS3DOption.Visibility = System.Windows.Visibility.Collapsed;

            if (spScalingPanel.Visibility == System.Windows.Visibility.Visible)
                spScalingPanel.Visibility = System.Windows.Visibility.Collapsed;
            if (spDisplayPanel.Visibility == System.Windows.Visibility.Visible)
                spDisplayPanel.Visibility = System.Windows.Visibility.Collapsed;

            //S3D options are shown only when they are supported on an active monitor.

            spS3DPanel.Visibility = System.Windows.Visibility.Visible;
            // Current and supported formats are gathered separately: current ones from each path's
            // caps, supported ones from the mode-list entry matching the current mode.
            bool bIsSidebySideCurrent = false, bIsTopBottomCurrent = false, bNonS3DCurrent = false;
            IsS3DOptionCurrent(ref bIsSidebySideCurrent, ref bIsTopBottomCurrent, ref bNonS3DCurrent);

            bool bIsTopBottomSupported = false, bIsSidebySideSupported = false;
            IsS3DOptionSupported(ref bIsTopBottomSupported, ref bIsSidebySideSupported);

            // Non-stereo is offered when either stereo format is supported or non-stereo is the
            // current format. Example: no matching mode but non-stereo current gives only the
            // Non-S3D button; a matching 0x0040 entry gives Top-Bottom plus Non-S3D.
            bool bIsS3DSupported = bIsTopBottomSupported | bIsSidebySideSupported | bNonS3DCurrent;

            tbsidebyside.Text = Utils.LoadResource("UIS3DSideBySide");
            // A supported format's button is shown even with an empty resource text; an
            // unsupported one is collapsed.
            if (bIsSidebySideSupported)
                btnsidebyside.Visibility = System.Windows.Visibility.Visible;
            else if (tbsidebyside.Text.Equals("") | !bIsSidebySideSupported)
                btnsidebyside.Visibility = System.Windows.Visibility.Collapsed;

            tbtopbottom.Text = Utils.LoadResource("UIS3DTopBottom");
            if (bIsTopBottomSupported)
                btntopbottom.Visibility = System.Windows.Visibility.Visible;
            else if (tbtopbottom.Text.Equals("") | !bIsTopBottomSupported)
                btntopbottom.Visibility = System.Windows.Visibility.Collapsed;

            tbnonS3D.Text = Utils.LoadResource("UIS3DNon");
            if (bIsS3DSupported)
                btnnonS3D.Visibility = System.Windows.Visibility.Visible;
            else if (tbnonS3D.Text.Equals("") | !bIsS3DSupported)
                btnnonS3D.Visibility = System.Windows.Visibility.Collapsed;

            //Return to the welcome page if there is no supported or capable options in playback.
            if (!bIsTopBottomSupported && !bIsSidebySideSupported && !bIsS3DSupported)
            {
                // bIsS3DSupported already includes both stereo flags, so this branch runs exactly
                // when it is false; the welcome page is then shown and no handlers or back button
                // are set up.
                Reset(WizardBranch.welcome);
                return;
            }

            //Add event handler for events enter and leave on each of the toggle button.
            btnsidebyside.MouseEnter += new MouseEventHandler(btnsidebyside_MouseEnter);
            // Hovering a format shows its tooltip text and unchecks the other two format toggles;
            // leaving clears the text.
            btnsidebyside.MouseLeave += new MouseEventHandler(btnsidebyside_MouseLeave);

            btntopbottom.MouseEnter += new MouseEventHandler(btntopbottom_MouseEnter);
            btntopbottom.MouseLeave += new MouseEventHandler(btntopbottom_MouseLeave);

            btnnonS3D.MouseEnter += new MouseEventHandler(btnnonS3D_MouseEnter);
            btnnonS3D.MouseLeave += new MouseEventHandler(btnnonS3D_MouseLeave);

            // Keyboard focus on a format toggle unchecks the other two, matching the hover
            // behaviour.
            btnsidebyside.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(btnsidebyside_GotKeyboardFocus);
            btnsidebyside.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(btnsidebyside_LostKeyboardFocus);

            btntopbottom.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(btntopbottom_GotKeyboardFocus);
            btntopbottom.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(btntopbottom_LostKeyboardFocus);

            btnnonS3D.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(btnnonS3D_GotKeyboardFocus);
            btnnonS3D.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(btnnonS3D_LostKeyboardFocus);

            //Display back button.
            spWizardButtonPanel.Visibility = System.Windows.Visibility.Visible;
            // The back button caption comes from resources; an empty caption hides the button,
            // leaving no way back to the welcome page from this page.
            btnWizardBack.Content = Utils.LoadResource("UIHotkeyBackButton");
            if (btnWizardBack.Content.Equals(""))
                btnWizardBack.Visibility = System.Windows.Visibility.Collapsed;
            else
                btnWizardBack.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Acts only while the toggle is a tab stop, unchecking the top-bottom and non-stereo
        /// toggles.
        /// </summary>
        void btnsidebyside_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (btnsidebyside.IsTabStop)
            {
                btntopbottom.IsChecked = false;
                btnnonS3D.IsChecked = false;
            }
        }

        void btnsidebyside_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {

        }

        void btntopbottom_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Same rule for top-bottom: the non-stereo and side-by-side toggles are unchecked.
            if (btntopbottom.IsTabStop)
            {
                btnnonS3D.IsChecked = false;
                btnsidebyside.IsChecked = false;
            }
        }

        void btntopbottom_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {

        }

        void btnnonS3D_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Same rule for non-stereo: both stereo format toggles are unchecked.
            if (btnnonS3D.IsTabStop)
            {
                btnsidebyside.IsChecked = false;
                btntopbottom.IsChecked = false;
            }
        }

        void btnnonS3D_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {

        }

        void btnsidebyside_MouseEnter(object sender, MouseEventArgs e)
        {
            // The text is loaded from resources on each hover, and the other two format toggles
            // are unchecked.
            tbMenuDescription.Text = Utils.LoadResource("TT_Options_UIHotkeyMgr_SideBySide");
            this.btntopbottom.IsChecked = false;
            this.btnnonS3D.IsChecked = false;
        }

        void btntopbottom_MouseEnter(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = Utils.LoadResource("TT_Options_UIHotkeyMgr_TopBottom");
            this.btnnonS3D.IsChecked = false;
            this.btnsidebyside.IsChecked = false;
        }

        void btnnonS3D_MouseEnter(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = Utils.LoadResource("TT_Options_UIHotkeyMgr_NonS3D");
            this.btntopbottom.IsChecked = false;
            this.btnsidebyside.IsChecked = false;
        }

        void btnsidebyside_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving a format button clears the description; check states are left as they are.
            tbMenuDescription.Text = "";
        }

        void btnnonS3D_MouseLeave(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
        }

        void btntopbottom_MouseLeave(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
        }

        /// <summary>
        /// Function to get device edit information.
        /// </summary>
        private void GetDisplayEditInfo()
        {
            // The display menu toggle is unchecked before the device lists are rebuilt.
            btnDisplayOption.IsChecked = false;

            CDevice pDevice = new CDevice();
            CDisplayInfo displayInfo = new CDisplayInfo();
            CDisplayConfig cDisplayConfig = new CDisplayConfig();
            if (pDevice != null && displayInfo != null)
                displayInfo.GetAvailableDevices(ref pDevice);

            CDisplayConfig.CDeviceInfo displayDeviceInfo = new CDisplayConfig.CDeviceInfo();
            uint u32USBDevID = 0;
            uint u32HDMIDevID = 0;
            uint u32DFPDevID = 0;
            ushort i;
            // DevSerialList is emptied first so it holds only devices present in this query.
            Utils.DevSerialList.Clear();

            CEdidInfo pEDID = new CEdidInfo();
            // All 32 bits of the available-device mask are examined, and each set bit is handled
            // as a single-bit device id.
            for (i = 0; i < 32; i++)
            {
                if (0 != ((int)pDevice.U32DeviceID & (1 << i)))
                {
                    displayDeviceInfo.DisplayDev.U32DeviceID = (uint)(1 << i);
                    //Dividing the nonHDMIDFP display device ids into USB,HDMI and DFP devices.

                    if (displayDeviceInfo.DisplayDev.IsDFP())
                    {
                        // DFP devices are sorted into three masks: those flagged
                        // bIsDisplayLinkDevice into the USB mask, HDMI ones into the HDMI mask and
                        // the rest into the DFP mask; a failed query puts the bit in none.
                        // Example: mask 0x0300 with 0x0100 HDMI and 0x0200 flagged
                        // bIsDisplayLinkDevice gives HDMI 0x0100, USB 0x0200 and DFP 0.
                        if (cDisplayConfig.GetDisplayDeviceInfo(ref displayDeviceInfo))
                        {
                            if (displayDeviceInfo.bIsDisplayLinkDevice)
                                u32USBDevID |= (uint)(1 << i);
                            else if (displayDeviceInfo.bIsHDMIDevice)
                                u32HDMIDevID |= (uint)(1 << i);
                            else
                                u32DFPDevID |= (uint)(1 << i);
                        }
                        // The info object is reused for the next bit, so both flags are cleared to
                        // keep a device from inheriting the previous device's classification.
                        displayDeviceInfo.bIsDisplayLinkDevice = false;
                        displayDeviceInfo.bIsHDMIDevice = false;
                    }

                    CEDID.CEDID_V1_Block EDIDBlock = new CEDID.CEDID_V1_Block();
                    EDIDBlock.DisplayDev.U32DeviceID = (uint)(1 << i);

                    // Every present device, DFP or not, gets an EDID read; only a non-empty
                    // monitor name adds an (id, name) pair to DevSerialList.
                    if (pEDID.GetEDIDBlock(ref EDIDBlock))
                    {
                        string szMonitorName = EDIDBlock.MonitorName();
                        if (string.Empty != szMonitorName)
                        {
                            // Create the device serialNum-Name string
                            Utils.CIntStringPair devSerNum = new Utils.CIntStringPair((uint)(1 << i), szMonitorName);

                            // Insert <displayId ,deviceName> pair                           
                            Utils.DevSerialList.Add(devSerNum);
                        }
                    }
                }
            }
            // The masks are handed to Utils only after the whole scan, so all four sets come from
            // the same device query.
            Utils.SetALL_DEV_IDs(pDevice.U32DeviceID);
            Utils.SetHDMIIDs(u32HDMIDevID);
            Utils.SetUSBIDs(u32USBDevID);
            Utils.SetDFPIDs(u32DFPDevID);
        }

        /// <summary>
        /// Page to load display page depening on the device state.
        /// </summary>
        private void LoadDisplayPage()
        {
            CDevice pDevice = new CDevice();
            CDisplayInfo displayInfo = new CDisplayInfo();
            bool bSuccess = false;

            //Set the title of hot key window depending on graphics is iris.
            MsgBoxTitle.Text = Settings.IsIrisGraphics()    ? Utils.LoadResource("UIHotkeyDisplayPageNameForIris") 
                                                            : Utils.LoadResource("UIHotkeyDisplayPageName");
            // The panel is shown before the mask query, so a failed query leaves the panel and
            // back button visible with no display buttons.
            spDisplayPanel.Visibility = System.Windows.Visibility.Visible;

            // Recording the display branch lets a later refresh rebuild this page.
            if (this.selectedWizardBranch != WizardBranch.DisplayWizard)
                this.selectedWizardBranch = WizardBranch.DisplayWizard;

            // Hides the welcome entries and the other two panels so only the display page is
            // visible.
            if (btnDisplayOption.Visibility == System.Windows.Visibility.Visible)
                btnDisplayOption.Visibility = System.Windows.Visibility.Collapsed;
            if (btnScalingOption.Visibility == System.Windows.Visibility.Visible)
                btnScalingOption.Visibility = System.Windows.Visibility.Collapsed;
            if (btnS3DOption.Visibility == System.Windows.Visibility.Visible)
                btnS3DOption.Visibility = System.Windows.Visibility.Collapsed;

            if (spScalingPanel.Visibility == System.Windows.Visibility.Visible)
                spScalingPanel.Visibility = System.Windows.Visibility.Collapsed;
            if (spS3DPanel.Visibility == System.Windows.Visibility.Visible)
                spS3DPanel.Visibility = System.Windows.Visibility.Collapsed;

            //Reset all buttons to off and then refresh the display button visibilities

            btnDisplay1.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay2.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay3.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay4.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay5.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay6.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay7.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay8.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay9.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay10.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay11.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay12.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay13.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay14.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay15.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay16.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay17.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay18.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay19.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay20.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay21.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay22.Visibility = System.Windows.Visibility.Collapsed;

            if (pDevice != null && displayInfo != null)
                bSuccess = displayInfo.GetAvailableDevices(ref pDevice);

            // Button N stands for device bit 1 << (N - 1): 0x0001 is btnDisplay1 and 0x200000 is
            // btnDisplay22. Example: mask 0x0009 shows btnDisplay1 and btnDisplay4 with their
            // labels and hover text, while bits above 0x200000 get no button.
            if (bSuccess)
            {

                if (0 != (0x0001u & pDevice.U32DeviceID))
                {

                    // Label text and hover description are both looked up from Utils by the same
                    // single-bit id.
                    tbDisplay1.Text = Utils.GetDeviceDisplayStrings(0x0001u);
                    menuDescription1 = Utils.GetDisplayNamesWithEdid(0x0001u);
                    btnDisplay1.Visibility = System.Windows.Visibility.Visible;
                    
                }
                if (0 != (0x0002u & pDevice.U32DeviceID))
                {

                    tbDisplay2.Text = Utils.GetDeviceDisplayStrings(0x0002u);
                    menuDescription2 = Utils.GetDisplayNamesWithEdid(0x0002u);
                    btnDisplay2.Visibility = System.Windows.Visibility.Visible;
                }
                if (0 != (0x0004u & pDevice.U32DeviceID))
                {

                    tbDisplay3.Text = Utils.GetDeviceDisplayStrings(0x0004u);
                    menuDescription3 = Utils.GetDisplayNamesWithEdid(0x0004u);
                    btnDisplay3.Visibility = System.Windows.Visibility.Visible;
                }
                if (0 != (0x0008u & pDevice.U32DeviceID))
                {

                    tbDisplay4.Text = Utils.GetDeviceDisplayStrings(0x0008u);
                    menuDescription4 = Utils.GetDisplayNamesWithEdid(0x0008u);
                    btnDisplay4.Visibility = System.Windows.Visibility.Visible;
                }
                if (0 != (0x0010u & pDevice.U32DeviceID))
                {

                    tbDisplay5.Text = Utils.GetDeviceDisplayStrings(0x0010u);
                    menuDescription5 = Utils.GetDisplayNamesWithEdid(0x0010u);
                    btnDisplay5.Visibility = System.Windows.Visibility.Visible;
                }
                if (0 != (0x0020u & pDevice.U32DeviceID))
                {

                    tbDisplay6.Text = Utils.GetDeviceDisplayStrings(0x0020u);
                    menuDescription6 = Utils.GetDisplayNamesWithEdid(0x0020u);
                    btnDisplay6.Visibility = System.Windows.Visibility.Visible;
                }
                if (0 != (0x0040u & pDevice.U32DeviceID))
                {

                    tbDisplay7.Text = Utils.GetDeviceDisplayStrings(0x0040u);
                    menuDescription7 = Utils.GetDisplayNamesWithEdid(0x0040u);
                    btnDisplay7.Visibility = System.Windows.Visibility.Visible;
                }
                if (0 != (0x0080u & pDevice.U32DeviceID))
                {
                    tbDisplay8.Text = Utils.GetDeviceDisplayStrings(0x0080u);
                    menuDescription8 = Utils.GetDisplayNamesWithEdid(0x0080u);
                    btnDisplay8.Visibility = System.Windows.Visibility.Visible;
                }
                // Bits 0x0100 to 0x0800, buttons 9 to 12, are the same ids GetDFPDisplays can
                // return.
                if (0 != (0x0100u & pDevice.U32DeviceID))
                {

                    tbDisplay9.Text = Utils.GetDeviceDisplayStrings(0x0100u);
                    menuDescription9 = Utils.GetDisplayNamesWithEdid(0x0100u);
                    btnDisplay9.Visibility = System.Windows.Visibility.Visible;
                }
                if (0 != (0x0200u & pDevice.U32DeviceID))
                {
                    tbDisplay10.Text = Utils.GetDeviceDisplayStrings(0x0200u);
                    menuDescription10 = Utils.GetDisplayNamesWithEdid(0x0200u);
                    btnDisplay10.Visibility = System.Windows.Visibility.Visible;
                }
                if (0 != (0x0400u & pDevice.U32DeviceID))
                {
                    tbDisplay11.Text = Utils.GetDeviceDisplayStrings(0x0400u);
                    menuDescription11 = Utils.GetDisplayNamesWithEdid(0x0400u);
                    btnDisplay11.Visibility = System.Windows.Visibility.Visible;
                }
                if (0 != (0x0800u & pDevice.U32DeviceID))
                {

                    tbDisplay12.Text = Utils.GetDeviceDisplayStrings(0x0800u);
                    menuDescription12 = Utils.GetDisplayNamesWithEdid(0x0800u);
                    btnDisplay12.Visibility = System.Windows.Visibility.Visible;
                }

                if (0 != (0x1000u & pDevice.U32DeviceID))
                {
                    tbDisplay13.Text = Utils.GetDeviceDisplayStrings(0x1000u);
                    menuDescription13 = Utils.GetDisplayNamesWithEdid(0x1000u);
                    btnDisplay13.Visibility = System.Windows.Visibility.Visible;
                }
                if (0 != (0x2000u & pDevice.U32DeviceID))
                {
                    tbDisplay14.Text = Utils.GetDeviceDisplayStrings(0x2000u);
                    menuDescription14 = Utils.GetDisplayNamesWithEdid(0x2000u);
                    btnDisplay14.Visibility = System.Windows.Visibility.Visible;
                }
                if (0 != (0x4000u & pDevice.U32DeviceID))
                {
                    tbDisplay15.Text = Utils.GetDeviceDisplayStrings(0x4000u);
                    menuDescription15 = Utils.GetDisplayNamesWithEdid(0x4000u);
                    btnDisplay15.Visibility = System.Windows.Visibility.Visible;
                }
                if (0 != (0x8000u & pDevice.U32DeviceID))
                {
                    tbDisplay16.Text = Utils.GetDeviceDisplayStrings(0x8000u);
                    menuDescription16 = Utils.GetDisplayNamesWithEdid(0x8000u);
                    btnDisplay16.Visibility = System.Windows.Visibility.Visible;
                }
                if (0 != (0x10000u & pDevice.U32DeviceID))
                {
                    tbDisplay17.Text = Utils.GetDeviceDisplayStrings(0x10000u);
                    menuDescription17 = Utils.GetDisplayNamesWithEdid(0x10000u);
                    btnDisplay17.Visibility = System.Windows.Visibility.Visible;
                }

                if (0 != (0x20000u & pDevice.U32DeviceID))
                {
                    tbDisplay18.Text = Utils.GetDeviceDisplayStrings(0x20000u);
                    menuDescription18 = Utils.GetDisplayNamesWithEdid(0x20000u);
                    btnDisplay18.Visibility = System.Windows.Visibility.Visible;
                }
                if (0 != (0x40000u & pDevice.U32DeviceID))
                {
                    tbDisplay19.Text = Utils.GetDeviceDisplayStrings(0x40000u);
                    menuDescription19 = Utils.GetDisplayNamesWithEdid(0x40000u);
                    btnDisplay19.Visibility = System.Windows.Visibility.Visible;
                }
                if (0 != (0x80000u & pDevice.U32DeviceID))
                {
                    tbDisplay20.Text = Utils.GetDeviceDisplayStrings(0x80000u);
                    menuDescription20 = Utils.GetDisplayNamesWithEdid(0x80000u);
                    btnDisplay20.Visibility = System.Windows.Visibility.Visible;
                }
                if (0 != (0x100000u & pDevice.U32DeviceID))
                {
                    tbDisplay21.Text = Utils.GetDeviceDisplayStrings(0x100000u);
                    menuDescription21 = Utils.GetDisplayNamesWithEdid(0x100000u);
                    btnDisplay21.Visibility = System.Windows.Visibility.Visible;
                }
                if (0 != (0x200000u & pDevice.U32DeviceID))
                {
                    tbDisplay22.Text = Utils.GetDeviceDisplayStrings(0x200000u);
                    menuDescription22 = Utils.GetDisplayNamesWithEdid(0x200000u);
                    btnDisplay22.Visibility = System.Windows.Visibility.Visible;
                }
            }

            //De focus all the buttons.  This will force me to enter the Mouse Entered Event Manually.
            DefocusAllDisplayButtons();

            //Add event for mouse enter and leave on display buttons.
            btnDisplay1.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter1);
            // The hover handlers for button N show menuDescriptionN and leave only button N
            // checked; the leave handlers clear the text and uncheck every display button.
            btnDisplay1.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave1);
            btnDisplay2.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter2);
            btnDisplay2.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave2);
            btnDisplay3.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter3);
            btnDisplay3.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave3);
            btnDisplay4.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter4);
            btnDisplay4.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave4);
            btnDisplay5.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter5);
            btnDisplay5.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave5);
            btnDisplay6.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter6);
            btnDisplay6.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave6);
            btnDisplay7.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter7);
            btnDisplay7.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave7);
            btnDisplay8.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter8);
            btnDisplay8.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave8);
            btnDisplay9.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter9);
            btnDisplay9.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave9);
            btnDisplay10.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter10);
            btnDisplay10.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave10);
            btnDisplay11.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter11);
            btnDisplay11.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave11);
            btnDisplay12.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter12);
            btnDisplay12.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave12);
            btnDisplay13.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter13);
            btnDisplay13.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave13);
            btnDisplay14.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter14);
            btnDisplay14.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave14);
            btnDisplay15.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter15);
            btnDisplay15.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave15);
            btnDisplay16.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter16);
            btnDisplay16.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave16);
            btnDisplay17.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave17);
            btnDisplay17.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter17);
            btnDisplay18.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave18);
            btnDisplay18.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter18);
            btnDisplay19.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave19);
            btnDisplay19.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter19);
            btnDisplay20.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave20);
            btnDisplay20.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter20);
            btnDisplay21.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave21);
            btnDisplay21.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter21);
            btnDisplay22.MouseLeave += new MouseEventHandler(btnDisplay_MouseLeave22);
            btnDisplay22.MouseEnter += new MouseEventHandler(btnDisplay_MouseEnter22);

            //Display the back button at the end.
            spWizardButtonPanel.Visibility = System.Windows.Visibility.Visible;
            // As on the S3D page, an empty back caption hides the back button.
            btnWizardBack.Content = Utils.LoadResource("UIHotkeyBackButton");
            if (btnWizardBack.Content.Equals(""))
                btnWizardBack.Visibility = System.Windows.Visibility.Collapsed;
            else
                btnWizardBack.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Forcefully disable all the display buttons so that the call to EventArgs.Click() results in calling the mouse entered event. 
        /// </summary>
        private void DefocusAllDisplayButtons()
        {
            // Unchecking every display toggle lets a hover handler then check just the hovered
            // one.
            btnDisplay1.IsChecked = false;
            btnDisplay2.IsChecked = false;
            btnDisplay3.IsChecked = false;
            btnDisplay4.IsChecked = false;
            btnDisplay5.IsChecked = false;
            btnDisplay6.IsChecked = false;
            btnDisplay7.IsChecked = false;
            btnDisplay8.IsChecked = false;
            btnDisplay9.IsChecked = false;
            btnDisplay10.IsChecked = false;
            btnDisplay11.IsChecked = false;
            btnDisplay12.IsChecked = false;
            btnDisplay13.IsChecked = false;
            btnDisplay14.IsChecked = false;
            btnDisplay15.IsChecked = false;
            btnDisplay16.IsChecked = false;
            btnDisplay17.IsChecked = false;
            btnDisplay18.IsChecked = false;
            btnDisplay19.IsChecked = false;
            btnDisplay20.IsChecked = false;
            btnDisplay21.IsChecked = false;
            btnDisplay22.IsChecked = false;
        }

        /// <summary>
        /// Handler for Display.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnDisplayOption_Click(object sender, RoutedEventArgs e)
        {
            //Load the Display Page.
            LoadDisplayPage();
        }

        void btnDisplay_MouseEnter1(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = menuDescription1;
            DefocusAllDisplayButtons();
            // Only the hovered button ends up checked: all were unchecked by the line above, then
            // this one is set.
            btnDisplay1.IsChecked = true;
        }

        void btnDisplay_MouseLeave1(object sender, MouseEventArgs e)
        {
            // Leaving clears the text and unchecks every display button, so no display looks
            // selected when the pointer is elsewhere.
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter2(object sender, MouseEventArgs e)
        {
            // Same as button 1, for device 0x0002.
            tbMenuDescription.Text = menuDescription2;
            DefocusAllDisplayButtons();
            btnDisplay2.IsChecked = true;
        }

        void btnDisplay_MouseLeave2(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter3(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = menuDescription3;
            DefocusAllDisplayButtons();
            btnDisplay3.IsChecked = true;
        }

        void btnDisplay_MouseLeave3(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter4(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = menuDescription4;
            DefocusAllDisplayButtons();
            btnDisplay4.IsChecked = true;
        }

        void btnDisplay_MouseLeave4(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter5(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = menuDescription5;
            DefocusAllDisplayButtons();
            btnDisplay5.IsChecked = true;
        }

        void btnDisplay_MouseLeave5(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter6(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = menuDescription6;
            DefocusAllDisplayButtons();
            btnDisplay6.IsChecked = true;
        }

        void btnDisplay_MouseLeave6(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter7(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = menuDescription7;
            DefocusAllDisplayButtons();
            btnDisplay7.IsChecked = true;
        }

        void btnDisplay_MouseLeave7(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter8(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = menuDescription8;
            DefocusAllDisplayButtons();
            btnDisplay8.IsChecked = true;
        }

        void btnDisplay_MouseLeave8(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter9(object sender, MouseEventArgs e)
        {
            // Same as button 1, for device 0x0100.
            tbMenuDescription.Text = menuDescription9;
            DefocusAllDisplayButtons();
            btnDisplay9.IsChecked = true;
        }

        void btnDisplay_MouseLeave9(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter10(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = menuDescription10;
            DefocusAllDisplayButtons();
            btnDisplay10.IsChecked = true;
        }

        void btnDisplay_MouseLeave10(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter11(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = menuDescription11;
            DefocusAllDisplayButtons();
            btnDisplay11.IsChecked = true;
        }

        void btnDisplay_MouseLeave11(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter12(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = menuDescription12;
            DefocusAllDisplayButtons();
            btnDisplay12.IsChecked = true;
        }

        void btnDisplay_MouseLeave12(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter13(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = menuDescription13;
            DefocusAllDisplayButtons();
            btnDisplay13.IsChecked = true;
        }

        void btnDisplay_MouseLeave13(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter14(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = menuDescription14;
            DefocusAllDisplayButtons();
            btnDisplay14.IsChecked = true;
        }

        void btnDisplay_MouseLeave14(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter15(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = menuDescription15;
            DefocusAllDisplayButtons();
            btnDisplay15.IsChecked = true;
        }

        void btnDisplay_MouseLeave15(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter16(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = menuDescription16;
            DefocusAllDisplayButtons();
            btnDisplay16.IsChecked = true;
        }

        void btnDisplay_MouseLeave16(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter17(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = menuDescription17;
            DefocusAllDisplayButtons();
            btnDisplay17.IsChecked = true;
        }

        void btnDisplay_MouseLeave17(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter18(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = menuDescription18;
            DefocusAllDisplayButtons();
            btnDisplay18.IsChecked = true;
        }

        void btnDisplay_MouseLeave18(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter19(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = menuDescription19;
            DefocusAllDisplayButtons();
            btnDisplay19.IsChecked = true;
        }

        void btnDisplay_MouseLeave19(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter20(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = menuDescription20;
            DefocusAllDisplayButtons();
            btnDisplay20.IsChecked = true;
        }

        void btnDisplay_MouseLeave20(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter21(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = menuDescription21;
            DefocusAllDisplayButtons();
            btnDisplay21.IsChecked = true;
        }

        void btnDisplay_MouseLeave21(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnDisplay_MouseEnter22(object sender, MouseEventArgs e)
        {
            // Same as button 1, for device 0x200000, the highest bit with a button.
            tbMenuDescription.Text = menuDescription22;
            DefocusAllDisplayButtons();
            btnDisplay22.IsChecked = true;
        }

        void btnDisplay_MouseLeave22(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }
        /// <summary>
        /// Page to load scaling page based on the scaling states.
        /// </summary>
        private void LoadScalingPage()
        {
            // Unchecks the menu toggle and hides all 22 display buttons left over from the display
            // page.
            btnScalingOption.IsChecked = false;
            btnDisplay1.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay2.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay3.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay4.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay5.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay6.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay7.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay8.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay9.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay10.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay11.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay12.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay13.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay14.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay15.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay16.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay17.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay18.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay19.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay20.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay21.Visibility = System.Windows.Visibility.Collapsed;
            btnDisplay22.Visibility = System.Windows.Visibility.Collapsed;

            //Set the title of hot key window depending on graphics is iris.
            MsgBoxTitle.Text = Settings.IsIrisGraphics()    ? Utils.LoadResource("UIHotkeyScalingPageNameForIris") 
                                                            : Utils.LoadResource("UIHotkeyScalingPageName");

            // The panel is shown and ScalingWizard recorded before the scaling bits are
            // recomputed, so the buttons below follow the display that counts as current now.
            spScalingPanel.Visibility = System.Windows.Visibility.Visible;
            this.selectedWizardBranch = WizardBranch.ScalingWizard;
            // Refreshes currentScalingOptions and supportedScalingOptions, which decide which of
            // the four buttons appear and which stay checked in the hover and focus handlers.
            this.UpdateCurrentAndSupportedScaling();

            //Display options of Scaling only those which are being supported
            btnScalingCentre.Visibility = System.Windows.Visibility.Collapsed;
            // Each button starts collapsed and is shown only if its bit is in
            // supportedScalingOptions and its resource text is not empty. Example: supported equal
            // to Utils.AS_CENTER | Utils.AS_MAS shows only Centre and Aspect.
            if (0 != (Utils.AS_CENTER & supportedScalingOptions))
            {
                tbScalingCentre.Text = Utils.LoadResource("CentreScaling");
                btnScalingCentre.Visibility = System.Windows.Visibility.Visible;
                if (tbScalingCentre.Text.Equals(""))
                    btnScalingCentre.Visibility = System.Windows.Visibility.Collapsed;
            }

            btnScalingFullScreen.Visibility = System.Windows.Visibility.Collapsed;
            if (0 != (Utils.AS_FULLSCREEN & supportedScalingOptions))
            {
                tbScalingFullScreen.Text = Utils.LoadResource("FullScreenScaling");
                btnScalingFullScreen.Visibility = System.Windows.Visibility.Visible;
                if (tbScalingFullScreen.Text.Equals(""))
                                    btnScalingFullScreen.Visibility = System.Windows.Visibility.Collapsed;
            }

            btnScalingdisplay.Visibility = System.Windows.Visibility.Collapsed;
            if (0 != (Utils.AS_MDS & supportedScalingOptions))
            {
                tbScalingdisplay.Text = Utils.LoadResource("MaintainDisplayScalingOption");
                btnScalingdisplay.Visibility = System.Windows.Visibility.Visible;
                if (tbScalingdisplay.Text.Equals(""))
                    btnScalingdisplay.Visibility = System.Windows.Visibility.Collapsed;
            }

            btnScalingAspect.Visibility = System.Windows.Visibility.Collapsed;
            if (0 != (Utils.AS_MAS & supportedScalingOptions))
            {
                tbScalingAspect.Text = Utils.LoadResource("MaintainAspectRatioScaling");
                btnScalingAspect.Visibility = System.Windows.Visibility.Visible;
                if (tbScalingAspect.Text.Equals(""))
                    btnScalingAspect.Visibility = System.Windows.Visibility.Collapsed;
            }

            //Mask off all the other options
            if (btnDisplayOption.Visibility == System.Windows.Visibility.Visible)
                btnDisplayOption.Visibility = System.Windows.Visibility.Collapsed;
            if (btnScalingOption.Visibility == System.Windows.Visibility.Visible)
                btnScalingOption.Visibility = System.Windows.Visibility.Collapsed;
            if (btnS3DOption.Visibility == System.Windows.Visibility.Visible)
                btnS3DOption.Visibility = System.Windows.Visibility.Collapsed;
            if (spDisplayPanel.Visibility == System.Windows.Visibility.Visible)
                spDisplayPanel.Visibility = System.Windows.Visibility.Collapsed;
            if (spS3DPanel.Visibility == System.Windows.Visibility.Visible)
                spS3DPanel.Visibility = System.Windows.Visibility.Collapsed;

            //Add events to the toggle buttons enter and leave.
            btnScalingAspect.MouseEnter += new MouseEventHandler(btnScalingAspect_MouseEnter);
            // The hover and focus handlers uncheck the other scaling buttons except the one for
            // the current option.
            btnScalingAspect.MouseLeave += new MouseEventHandler(btnScalingAspect_MouseLeave);
            btnScalingdisplay.MouseEnter += new MouseEventHandler(btnScalingdisplay_MouseEnter);
            btnScalingdisplay.MouseLeave += new MouseEventHandler(btnScalingdisplay_MouseLeave);
            btnScalingFullScreen.MouseEnter += new MouseEventHandler(btnScalingFullScreen_MouseEnter);
            btnScalingFullScreen.MouseLeave += new MouseEventHandler(btnScalingFullScreen_MouseLeave);
            btnScalingCentre.MouseEnter += new MouseEventHandler(btnScalingCentre_MouseEnter);
            btnScalingCentre.MouseLeave += new MouseEventHandler(btnScalingCentre_MouseLeave);

            btnScalingAspect.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(btnScalingAspect_GotKeyboardFocus);
            btnScalingAspect.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(btnScalingAspect_LostKeyboardFocus);

            btnScalingdisplay.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(btnScalingdisplay_GotKeyboardFocus);
            btnScalingdisplay.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(btnScalingdisplay_LostKeyboardFocus);

            btnScalingFullScreen.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(btnScalingFullScreen_GotKeyboardFocus);
            btnScalingFullScreen.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(btnScalingFullScreen_LostKeyboardFocus);

            btnScalingCentre.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(btnScalingCentre_GotKeyboardFocus);
            btnScalingCentre.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(btnScalingCentre_LostKeyboardFocus);

            //Display the back button at the end.
            spWizardButtonPanel.Visibility = System.Windows.Visibility.Visible;
            // An empty back caption hides the back button on this page too.
            btnWizardBack.Content = Utils.LoadResource("UIHotkeyBackButton");
            if (btnWizardBack.Content.Equals(""))
                btnWizardBack.Visibility = System.Windows.Visibility.Collapsed;
            else
                btnWizardBack.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Focus on Aspect unchecks Centre, Full Screen and Display unless that option is the
        /// current one. Example: with currentScalingOptions equal to Utils.AS_FULLSCREEN, Centre
        /// and Display are unchecked but Full Screen stays checked.
        /// </summary>
        void btnScalingAspect_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (btnScalingAspect.IsTabStop)
            {
                if (0 == (currentScalingOptions & Utils.AS_CENTER))
                    this.btnScalingCentre.IsChecked = false;
                if (0 == (currentScalingOptions & Utils.AS_FULLSCREEN))
                    this.btnScalingFullScreen.IsChecked = false;
                if (0 == (currentScalingOptions & Utils.AS_MDS))
                    this.btnScalingdisplay.IsChecked = false;
            }
        }

        /// <summary>
        /// Same rule for focus on Display: Centre, Full Screen and Aspect are unchecked unless
        /// current.
        /// </summary>
        void btnScalingdisplay_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (btnScalingdisplay.IsTabStop)
            {
                if (0 == (currentScalingOptions & Utils.AS_CENTER))
                    this.btnScalingCentre.IsChecked = false;
                if (0 == (currentScalingOptions & Utils.AS_FULLSCREEN))
                    this.btnScalingFullScreen.IsChecked = false;
                if (0 == (currentScalingOptions & Utils.AS_MAS))
                    this.btnScalingAspect.IsChecked = false;
            }
        }

        /// <summary>
        /// Same rule for focus on Full Screen: Centre, Aspect and Display are unchecked unless
        /// current.
        /// </summary>
        void btnScalingFullScreen_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (btnScalingFullScreen.IsTabStop)
            {
                if (0 == (currentScalingOptions & Utils.AS_CENTER))
                    this.btnScalingCentre.IsChecked = false;
                if (0 == (currentScalingOptions & Utils.AS_MAS))
                    this.btnScalingAspect.IsChecked = false;
                if (0 == (currentScalingOptions & Utils.AS_MDS))
                    this.btnScalingdisplay.IsChecked = false;
            }
        }

        /// <summary>
        /// Same rule for focus on Centre: Aspect, Display and Full Screen are unchecked unless
        /// current.
        /// </summary>
        void btnScalingCentre_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (btnScalingCentre.IsTabStop)
            {
                if (0 == (currentScalingOptions & Utils.AS_MAS))
                    this.btnScalingAspect.IsChecked = false;
                if (0 == (currentScalingOptions & Utils.AS_MDS))
                    this.btnScalingdisplay.IsChecked = false;
                if (0 == (currentScalingOptions & Utils.AS_FULLSCREEN))
                    this.btnScalingFullScreen.IsChecked = false;
            }
        }

        void btnScalingAspect_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // nothing to do
        }

        void btnScalingdisplay_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // nothing to do
        }

        void btnScalingFullScreen_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // nothing to do
        }

        void btnScalingCentre_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // nothing to do
        }

        /// <summary>
        /// Scaling Option Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnScalingOption_Click(object sender, RoutedEventArgs e)
        {
            // Rebuilds the scaling page on each click, recomputing the supported bits.
            LoadScalingPage();
        }

        /// <summary>
        /// Hovering Centre shows its text and unchecks the other three buttons except the one
        /// matching currentScalingOptions.
        /// </summary>
        void btnScalingCentre_MouseEnter(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = Utils.LoadResource("TT_Options_UIHotkeyMgr_Centre");
            if(0 == (currentScalingOptions & Utils.AS_MAS))
                    this.btnScalingAspect.IsChecked = false;              
            if(0 == (currentScalingOptions & Utils.AS_MDS))
                    this.btnScalingdisplay.IsChecked = false;
            if(0 == (currentScalingOptions & Utils.AS_FULLSCREEN))
                    this.btnScalingFullScreen.IsChecked = false;
        }

        /// <summary>
        /// Leaving clears the text; DefocusAllDisplayButtons unchecks the display-page buttons, so
        /// the scaling toggles keep their checked state.
        /// </summary>
        void btnScalingCentre_MouseLeave(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnScalingFullScreen_MouseEnter(object sender, MouseEventArgs e)
        {
            // Same rule for hovering Full Screen: Centre, Aspect and Display are unchecked unless
            // current.
            tbMenuDescription.Text = Utils.LoadResource("TT_Options_UIHotkeyMgr_FS");
            if (0 == (currentScalingOptions & Utils.AS_CENTER))
                this.btnScalingCentre.IsChecked = false;
            if (0 == (currentScalingOptions & Utils.AS_MAS))
                this.btnScalingAspect.IsChecked = false;
            if (0 == (currentScalingOptions & Utils.AS_MDS))
                this.btnScalingdisplay.IsChecked = false;
        }

        void btnScalingFullScreen_MouseLeave(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnScalingdisplay_MouseEnter(object sender, MouseEventArgs e)
        {
            // Same rule for hovering Display: Centre, Aspect and Full Screen are unchecked unless
            // current.
            tbMenuDescription.Text = Utils.LoadResource("TT_Options_UIHotkeyMgr_MDS");
            if (0 == (currentScalingOptions & Utils.AS_CENTER))
                this.btnScalingCentre.IsChecked = false;
            if (0 == (currentScalingOptions & Utils.AS_MAS))
                this.btnScalingAspect.IsChecked = false;
            if (0 == (currentScalingOptions & Utils.AS_FULLSCREEN))
                this.btnScalingFullScreen.IsChecked = false;
        }

        void btnScalingdisplay_MouseLeave(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnScalingAspect_MouseEnter(object sender, MouseEventArgs e)
        {
            // Same rule for hovering Aspect: Centre, Full Screen and Display are unchecked unless
            // current.
            tbMenuDescription.Text = Utils.LoadResource("TT_Options_UIHotkeyMgr_MAS");
            if (0 == (currentScalingOptions & Utils.AS_CENTER))
                this.btnScalingCentre.IsChecked = false;
            if (0 == (currentScalingOptions & Utils.AS_FULLSCREEN))
                this.btnScalingFullScreen.IsChecked = false;
            if (0 == (currentScalingOptions & Utils.AS_MDS))
                this.btnScalingdisplay.IsChecked = false;
        }

        void btnScalingAspect_MouseLeave(object sender, MouseEventArgs e)
        {
            tbMenuDescription.Text = "";
            DefocusAllDisplayButtons();
        }

        void btnS3DOption_Click(object sender, RoutedEventArgs e)
        {
            LoadS3dPage();
        }

        void btnDisplay_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // iDeviceID stays 0 when the sender is not one of the 22 display buttons, and then
                // nothing is posted.
                int iDeviceID = 0;

                ToggleButton pButton = sender as ToggleButton;

                // btnDisplayN maps to bit 1 << (N - 1), the same mapping LoadDisplayPage used; for
                // example btnDisplay10 sends 0x0200.
                if (pButton == btnDisplay1)
                    iDeviceID = 0x0001;//as there is no btnDisplay0
                else if (pButton == btnDisplay2)
                    iDeviceID = 0x0002; 
                else if (pButton == btnDisplay3)
                    iDeviceID = 0x0004; 
                else if (pButton == btnDisplay4)
                    iDeviceID = 0x0008; 
                else if (pButton == btnDisplay5)
                    iDeviceID = 0x0010; 
                else if (pButton == btnDisplay6)
                    iDeviceID = 0x0020; 
                else if (pButton == btnDisplay7)
                    iDeviceID = 0x0040; 
                else if (pButton == btnDisplay8)
                    iDeviceID = 0x0080; 
                else if (pButton == btnDisplay9)
                    iDeviceID = 0x0100; 
                else if (pButton == btnDisplay10)
                    iDeviceID = 0x0200; 
                else if (pButton == btnDisplay11)
                    iDeviceID = 0x0400; 
                else if (pButton == btnDisplay12)
                    iDeviceID = 0x0800;
                else if (pButton == btnDisplay13)
                    iDeviceID = 0x1000;
                else if (pButton == btnDisplay14)
                    iDeviceID = 0x2000;
                else if (pButton == btnDisplay15)
                    iDeviceID = 0x4000;
                else if (pButton == btnDisplay16)
                    iDeviceID = 0x8000;
                else if (pButton == btnDisplay17)
                    iDeviceID = 0x10000;
                else if (pButton == btnDisplay18)
                    iDeviceID = 0x20000;
                else if (pButton == btnDisplay19)
                    iDeviceID = 0x40000;
                else if (pButton == btnDisplay20)
                    iDeviceID = 0x80000;
                else if (pButton == btnDisplay21)
                    iDeviceID = 0x100000;
                else if (pButton == btnDisplay22)
                    iDeviceID = 0x200000;

                // The target window is looked up on each click; PostMessageW queues the request
                // without waiting, so the switch happens after this handler returns.
                IntPtr hWnd = NativeMethods.FindWindowW(Utils.SZHKWNDCLASS, Utils.SZHKWNDNAME);

                // The device id travels in lParam with wParam 0; if no window is found nothing is
                // sent, but the menu still closes.
                if (0 != (int)hWnd && 0 != iDeviceID)
                    NativeMethods.PostMessageW((int)hWnd, Utils.WM_CUI_HOTKEY_DISPLAY, 0, iDeviceID);

                // wndHotKeyMenu is closed after posting whether or not a message was sent; an
                // exception in the lookup, post or close is shown through Errors.ErrorMessageBox.
                if (null != wndHotKeyMenu)
                    wndHotKeyMenu.Close();
            }
            catch (Exception e1)
            {
                Errors.ErrorMessageBox(e1.ToString(), e1);
            }
        }

        void btnsidebyside_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                IntPtr hWnd = NativeMethods.FindWindowW(Utils.SZHKWNDCLASS, Utils.SZHKWNDNAME);

                // Side-by-side is requested by message number alone, with both parameters 0.
                if (0 != (int)hWnd)
                    NativeMethods.PostMessageW((int)hWnd, WM_CUI_S3D_SIDE_BY_SIDE, 0, 0);

                if (null != wndHotKeyMenu)
                    wndHotKeyMenu.Close();
            }
            catch (Exception e1)
            {
                Errors.ErrorMessageBox(e1.ToString(), e1);
            }
        }

        void btntopbottom_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                IntPtr hWnd = NativeMethods.FindWindowW(Utils.SZHKWNDCLASS, Utils.SZHKWNDNAME);

                // Top-bottom is requested by message number alone, with both parameters 0.
                if (0 != (int)hWnd)
                    NativeMethods.PostMessageW((int)hWnd, WM_CUI_S3D_TOP_BOTTOM, 0, 0);

                if (null != wndHotKeyMenu)
                    wndHotKeyMenu.Close();
            }
            catch (Exception e1)
            {
                Errors.ErrorMessageBox(e1.ToString(), e1);
            }
        }

        void btnnonS3D_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                IntPtr hWnd = NativeMethods.FindWindowW(Utils.SZHKWNDCLASS, Utils.SZHKWNDNAME);

                // Non-stereo is requested by message number alone, with both parameters 0.
                if (0 != (int)hWnd)
                    NativeMethods.PostMessageW((int)hWnd, WM_CUI_S3D_NONS3D, 0, 0);

                if (null != wndHotKeyMenu)
                    wndHotKeyMenu.Close();
            }
            catch (Exception e1)
            {
                Errors.ErrorMessageBox(e1.ToString(), e1);
            }
        }

        void btnframepackedS3D_Click(object sender, RoutedEventArgs e)
        {
        }

        void btnScalingCentre_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                IntPtr hWnd = NativeMethods.FindWindowW(Utils.SZHKWNDCLASS, Utils.SZHKWNDNAME);

                // Each scaling click posts its own message with zero parameters to the same
                // window, then closes the menu.
                if (0 != (int)hWnd)
                    NativeMethods.PostMessageW((int)hWnd, WM_CUI_SCALING_CENTRE, 0, 0);

                if (null != wndHotKeyMenu)
                    wndHotKeyMenu.Close();
            }
            catch (Exception e1)
            {
                Errors.ErrorMessageBox(e1.ToString(), e1);
            }
        }

        void btnScalingFullScreen_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                IntPtr hWnd = NativeMethods.FindWindowW(Utils.SZHKWNDCLASS, Utils.SZHKWNDNAME);

                if (0 != (int)hWnd)
                    NativeMethods.PostMessageW((int)hWnd, WM_CUI_SCALING_FS, 0, 0);

                if (null != wndHotKeyMenu)
                    wndHotKeyMenu.Close();
            }
            catch (Exception e1)
            {
                Errors.ErrorMessageBox(e1.ToString(), e1);
            }
        }

        void btnScalingdisplay_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                IntPtr hWnd = NativeMethods.FindWindowW(Utils.SZHKWNDCLASS, Utils.SZHKWNDNAME);

                if (0 != (int)hWnd)
                    NativeMethods.PostMessageW((int)hWnd, WM_CUI_SCALING_MDS, 0, 0);

                if (null != wndHotKeyMenu)
                    wndHotKeyMenu.Close();
            }
            catch (Exception e1)
            {
                Errors.ErrorMessageBox(e1.ToString(), e1);
            }
        }

        void btnScalingAspect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                IntPtr hWnd = NativeMethods.FindWindowW(Utils.SZHKWNDCLASS, Utils.SZHKWNDNAME);

                if (0 != (int)hWnd)
                    NativeMethods.PostMessageW((int)hWnd, WM_CUI_SCALING_MAS, 0, 0);

                if (null != wndHotKeyMenu)
                    wndHotKeyMenu.Close();
            }
            catch (Exception e1)
            {
                Errors.ErrorMessageBox(e1.ToString(), e1);
            }
        }

        void btnWizardBack_Click(object sender, RoutedEventArgs e)
        {
            //Set the title of hot key window depending on graphics is iris.
            this.MsgBoxTitle.Text = Settings.IsIrisGraphics()   ? Utils.LoadResource("UIHotkeyMainPageNameForIris") 
                                                                : Utils.LoadResource("UIHotkeyMainPageName");

            // The flags start false because IsS3DOptionCurrent only sets them.
            bool bIsSidebySideCurrent = false, bIsTopBottomCurrent = false, bNonS3Dcurrent = false;      
            IsS3DOptionCurrent(ref bIsSidebySideCurrent, ref bIsTopBottomCurrent, ref bNonS3Dcurrent);

            //Unmask the other options. We know that the options are collapsed.            
            if (btnDisplayOption.Visibility == System.Windows.Visibility.Collapsed && IsDisplaySwitchingMenuSupported())
                btnDisplayOption.Visibility = System.Windows.Visibility.Visible;
            // Restoring runs the support tests again, so an entry whose support went away while a
            // page was open stays hidden; resource texts loaded earlier are kept, since
            // LoadWelcomePageStrings is not called here.
            if (btnScalingOption.Visibility == System.Windows.Visibility.Collapsed && IsPanelFittingMenuSupported())
                btnScalingOption.Visibility = System.Windows.Visibility.Visible;
            // Each option is shown again only under the same rule the welcome page uses.
            if (btnS3DOption.Visibility == System.Windows.Visibility.Collapsed && IsS3DSupported())
            {
                if (bIsSidebySideCurrent || bIsTopBottomCurrent || bNonS3Dcurrent)
                btnS3DOption.Visibility = System.Windows.Visibility.Visible;
            }

            //Disable the wizardButtonPanel
            spWizardButtonPanel.Visibility = System.Windows.Visibility.Collapsed;
            // Returning selectedWizardBranch to welcome makes a later refresh rebuild the welcome
            // page.
            this.selectedWizardBranch = WizardBranch.welcome;
            
            //Disable the Display and Scaling Panel.
            if (spDisplayPanel.Visibility == System.Windows.Visibility.Visible)
                spDisplayPanel.Visibility = System.Windows.Visibility.Collapsed;

            if (spScalingPanel.Visibility == System.Windows.Visibility.Visible)
                spScalingPanel.Visibility = System.Windows.Visibility.Collapsed;

            if (spS3DPanel.Visibility == System.Windows.Visibility.Visible)
                spS3DPanel.Visibility = System.Windows.Visibility.Collapsed;

            // Back on the welcome page there is no previous page, so the back button is hidden.
            btnWizardBack.Visibility = System.Windows.Visibility.Collapsed;
        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Shuts down the whole application, not only this window, unlike Escape which closes
            // just the window.
            System.Windows.Application.Current.Shutdown();
        }
    }
}
