using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace GfxUIHotKeyMenu.Tests
{
    /// <summary>
    /// Utils keeps its device masks, names and resource manager in static members, so every test
    /// that reaches them is in this one class and none runs beside another.
    /// </summary>
    public class UtilsTests
    {
        // The resources key of ResourceManagerClass, taken from an instance of its own.
        private static readonly string ResourcesPath;

        // The strings are read from the system directory, so the build's English file is copied
        // there, as an installation puts it, before any resource manager is made. The shared
        // resource manager opens the resources key once, when it is made, so the key must be
        // there before any test loads a string.
        static UtilsTests()
        {
            File.Copy("Gfxres.en-US.resources", Environment.SystemDirectory + "/Gfxres.en-US.resources", true);
            ResourcesPath = (string)typeof(Utils.ResourceManagerClass)
                .GetField("resourcePath", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(NewResourceManager());
            Registry.LocalMachine.CreateSubKey(ResourcesPath).Close();
        }

        private static Utils.ResourceManagerClass NewResourceManager()
        {
            return (Utils.ResourceManagerClass)Activator.CreateInstance(typeof(Utils.ResourceManagerClass), true);
        }

        /// <summary>
        /// Runs test with the registry value name set to value under the resources key, and
        /// removes it again.
        /// </summary>
        private static void WithResourcesValue(string name, object value, Action test)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ResourcesPath))
            {
                key.SetValue(name, value);
                try
                {
                    test();
                }
                finally
                {
                    key.DeleteValue(name);
                }
            }
        }

        /// <summary>
        /// Fills Utils as the window's GetDisplayEditInfo does: the id masks of the attached
        /// displays by kind, and the monitor names.
        /// </summary>
        private static void SetDisplays(uint u32All, uint u32HDMI, uint u32USB, uint u32DFP, params Utils.CIntStringPair[] names)
        {
            Utils.SetALL_DEV_IDs(u32All);
            Utils.SetHDMIIDs(u32HDMI);
            Utils.SetUSBIDs(u32USB);
            Utils.SetDFPIDs(u32DFP);
            Utils.DevSerialList.Clear();
            Utils.DevSerialList.AddRange(names);
        }

        [Fact]
        public void DisplayLabelsGiveTypePositionAndMonitorName()
        {
            SetDisplays(0x1F00, 0x0500, 0, 0x0200,
                new Utils.CIntStringPair(0x0100, "TV A"), new Utils.CIntStringPair(0x0400, "TV B"),
                new Utils.CIntStringPair(0x0200, "Office"), new Utils.CIntStringPair(0x1000, "Panel"));

            Assert.Equal("Digital Television TV A", Utils.GetDeviceDisplayStrings(0x0100));
            Assert.Equal("Digital Television 2 TV B", Utils.GetDeviceDisplayStrings(0x0400));
            Assert.Equal("Digital Display Office", Utils.GetDeviceDisplayStrings(0x0200));
            Assert.Equal("Built-in Display", Utils.GetDeviceDisplayStrings(0x1000));
        }

        [Fact]
        public void DisplayDescriptionsPickTheTemplateForPositionAndMonitorName()
        {
            SetDisplays(0x0F10, 0x0500, 0, 0x0A00,
                new Utils.CIntStringPair(0x0100, "TV A"), new Utils.CIntStringPair(0x0400, "TV B"),
                new Utils.CIntStringPair(0x0010, "Lounge"));

            Assert.Equal("Show the desktop on the Digital Television TV A.", Utils.GetDisplayNamesWithEdid(0x0100));
            Assert.Equal("Show the desktop on Digital Television 2, TV B.", Utils.GetDisplayNamesWithEdid(0x0400));
            Assert.Equal("Show the desktop on the Digital Display.", Utils.GetDisplayNamesWithEdid(0x0200));
            Assert.Equal("Show the desktop on Digital Display 2.", Utils.GetDisplayNamesWithEdid(0x0800));
            Assert.Equal("Show the desktop on the TV Lounge.", Utils.GetDisplayNamesWithEdid(0x0010));
        }

        [Fact]
        public void StringsComeFromTheFileUnlessTheRegistryHasThem()
        {
            Assert.Equal("Display", Utils.LoadResource("UIHotKeyDisplay"));
            Assert.Equal(Utils.strNoResourceFound, Utils.LoadResource("NoSuchKey"));

            WithResourcesValue("UIHotKeyDisplay", "Screens", () => Assert.Equal("Screens", Utils.LoadResource("UIHotKeyDisplay")));
            // A value that is not a string is passed over.
            WithResourcesValue("UIHotKeyDisplay", 1, () => Assert.Equal("Display", Utils.LoadResource("UIHotKeyDisplay")));
            Assert.Equal("Display", Utils.LoadResource("UIHotKeyDisplay"));

            // A culture file that can't be read gives the English strings of the system directory,
            // whatever folder the program runs in.
            CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
            string strFolder = Environment.CurrentDirectory;
            string strFile = Environment.SystemDirectory + "/Gfxres.fr-FR.resources";
            try
            {
                File.WriteAllText(strFile, "not a resources file");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
                Environment.CurrentDirectory = Path.GetTempPath();
                Assert.Equal("Display", NewResourceManager().GetString("UIHotKeyDisplay"));
            }
            finally
            {
                Environment.CurrentDirectory = strFolder;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
                File.Delete(strFile);
            }
        }

        [Fact]
        public void DigitalDisplayWinsOverUSBAndUSBOverHDMIWithTheirOwnPositions()
        {
            SetDisplays(0x0300, 0x0300, 0x0300, 0x0200);

            Assert.Equal("USB Display", Utils.GetDeviceDisplayStrings(0x0100));
            Assert.Equal("Digital Display", Utils.GetDeviceDisplayStrings(0x0200));
        }

        [Fact]
        public void NotebookPanelShowsItsMonitorNameOnlyWhenLFPPNPNameIsSet()
        {
            SetDisplays(0x1000, 0, 0, 0, new Utils.CIntStringPair(0x1000, "Panel"));

            Assert.Equal("Built-in Display", Utils.GetDeviceDisplayStrings(0x1000));
            Assert.Equal("Show the desktop on the Built-in Display.", Utils.GetDisplayNamesWithEdid(0x1000));
            WithResourcesValue("LFPPNPName", "1", () =>
            {
                Assert.Equal("Built-in Display Panel", Utils.GetDeviceDisplayStrings(0x1000));
                Assert.Equal("Show the desktop on the Built-in Display Panel.", Utils.GetDisplayNamesWithEdid(0x1000));
            });
        }

        [Fact]
        public void BitPositions()
        {
            Assert.Equal(2, Utils.GetBitPosition(0x0020));
            Assert.Equal(4, Utils.GetBitPosition(0x0800));
            Assert.Equal(-1, Utils.GetBitPosition(0));

            Assert.Equal(1, Utils.GetBitPosition(0x2, 0xA));
            Assert.Equal(2, Utils.GetBitPosition(0x8, 0xA));
            Assert.Equal(-1, Utils.GetBitPosition(0x8, 0));

            Assert.False(Utils.IsMultiBitSet(0));
            Assert.False(Utils.IsMultiBitSet(0x0100));
            Assert.True(Utils.IsMultiBitSet(0x0500));
        }

        [Fact]
        public void ParentCultureIsFoundBySubstringThenInTheTable()
        {
            CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
            Utils.ResourceManagerClass resourceManager = Utils.ResourceManagerClass.GetResourceManagerInstance;
            string strCulture = "unchanged";
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-PT");
                Assert.True(resourceManager.GetParentCulture(ref strCulture));
                Assert.Equal("pt-BR", strCulture);

                Thread.CurrentThread.CurrentUICulture = new CultureInfo("nn-NO");
                Assert.True(resourceManager.GetParentCulture(ref strCulture));
                Assert.Equal("nb-NO", strCulture);

                Thread.CurrentThread.CurrentUICulture = new CultureInfo("sw-KE");
                Assert.False(resourceManager.GetParentCulture(ref strCulture));
                Assert.Equal("nb-NO", strCulture);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = uiCulture;
            }
        }

        /// <summary>
        /// The strings of a culture are looked for in the system directory, so the test writes a
        /// file there for each Chinese culture and removes both again.
        /// </summary>
        [Fact]
        public void FallBackLangIDPicksTheCultureOfItsCode()
        {
            string[] cultures = { "zh-CN", "zh-TW" };
            try
            {
                foreach (string culture in cultures)
                {
                    using (ResourceWriter writer = new ResourceWriter(Environment.SystemDirectory + "/Gfxres." + culture + ".resources"))
                    {
                        writer.AddResource("OK", culture);
                    }
                }
                WithResourcesValue("FallBackLangID", "CHS", () => Assert.Equal("zh-CN", NewResourceManager().GetString("OK")));
                WithResourcesValue("FallBackLangID", "CHT", () => Assert.Equal("zh-TW", NewResourceManager().GetString("OK")));
            }
            finally
            {
                foreach (string culture in cultures)
                {
                    File.Delete(Environment.SystemDirectory + "/Gfxres." + culture + ".resources");
                }
            }
        }
    }
}
