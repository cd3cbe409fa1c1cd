// Stand-in for the display driver's library: the configuration, scaling and stereo 3D answers
// are taken from Displays.xml.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ServiceLibrary
{
    public class CDisplayConfig
    {
        // Each display id is one bit of a 32-bit mask, so there are never more displays than this.
        private const int MAX_DEVICES = 32;
        // Callers read the first three entries of CSystemConfig.DispCfg.
        private const int MIN_DISP_CFG = 3;

        // Takes the values of CUIImpOrdinal.
        public enum Imp_Ordinal
        {
        }

        public class CMode
        {
            [XmlAttribute("Width")] public ushort U16HzRes;
            [XmlAttribute("Height")] public ushort U16VtRes;
            [XmlAttribute("RefreshRate")] public ushort U16RefreshRate;
            [XmlAttribute("PixelDepth")] public ushort U16PixelDepth;
            [XmlAttribute("Interlaced")] public bool BInterlaceFlag;
        }

        public class CRect
        {
            [XmlAttribute("Left")] public int ILeft;
            [XmlAttribute("Top")] public int ITop;
            [XmlAttribute("Right")] public int IRight;
            [XmlAttribute("Bottom")] public int IBottom;
        }

        public class COpMode
        {
            public DesktopMode ViewType;
            public ushort U16NActiveDevices;

            public bool IsSPSD { get { return DesktopMode.Single == ViewType; } }
            public bool IsTwin { get { return DesktopMode.Twin == ViewType; } }
            public bool IsCloneOrCollage { get { return DesktopMode.Clone == ViewType; } }
            public bool IsExtended { get { return DesktopMode.Extended == ViewType; } }
        }

        public class CPathInfo
        {
            public Imp_Ordinal EImpOrdinal;
            public CDevice TargetDevice;
            public CMode currentMode;
            public CRect Position;
        }

        public class CTopology
        {
            public uint U32NumOfPaths;
            public COpMode OpMode = new COpMode();
            public CPathInfo[] PathInfo = new CPathInfo[0];
        }

        public class CDispCfg
        {
            public CDevice DisplayDev;
        }

        public class CSystemConfig
        {
            public CDispCfg[] DispCfg;
        }

        public class CViews
        {
            public CDevice[] Devices = Array.ConvertAll(new uint[MAX_DEVICES], u32DeviceID => new CDevice(u32DeviceID));
        }

        public class CAspectOptions
        {
            public CDevice curDevice = new CDevice();
            public CMode currentMode = new CMode();
            public COpMode OpMode = new COpMode();
            public ushort u16DeviceIndex;
            public CViews Views = new CViews();
            public uint u32SupportedAspectOption;
            public uint u32CurrentAspectOption;
        }

        public class CDeviceInfo
        {
            public CDevice DisplayDev = new CDevice();
            public bool bIsHDMIDevice;
            public bool bIsDisplayLinkDevice;
        }

        public class CS3DMode
        {
            [XmlAttribute("Width")] public uint U32ResWidth;
            [XmlAttribute("Height")] public uint U32ResHeight;
            [XmlAttribute("RefreshRate")] public uint U32RefreshRate;
            [XmlAttribute("Formats")] public uint U32GFXS3DFormats;
        }

        public class CS3DCaps
        {
            [XmlIgnore] public CDevice DisplayDev = new CDevice();
            [XmlAttribute("TakesLRFrames")] public bool BSupportsS3DLRFrames;
            [XmlAttribute("CurrentFormat")] public eCUIS3DFormat eCurrentS3DFormat;
            [XmlElement("Mode")] public List<CS3DMode> S3DModelist = new List<CS3DMode>();
        }

        /// <summary>
        /// Gives the ids of all attached displays, ORed together.
        /// </summary>
        public bool GetAvailableDevices(ref CDevice pDevice)
        {
            DisplayFile file = DisplayFile.Read();
            pDevice.U32DeviceID = 0;
            if (null != file)
            {
                foreach (Display display in file.Displays)
                {
                    pDevice.U32DeviceID |= display.Id;
                }
            }
            return 0 != pDevice.U32DeviceID;
        }

        /// <summary>
        /// One path for each attached display, in the order of the file.
        /// </summary>
        public bool GetConfiguration(ref CTopology cfg)
        {
            DisplayFile file = DisplayFile.Read();
            if (null == file)
            {
                return false;
            }
            cfg.U32NumOfPaths = (uint)file.Displays.Count;
            cfg.OpMode.ViewType = file.DesktopMode;
            cfg.OpMode.U16NActiveDevices = (ushort)file.Displays.Count;
            cfg.PathInfo = file.Displays.ConvertAll(display => new CPathInfo
            {
                EImpOrdinal = (Imp_Ordinal)display.Ordinal,
                TargetDevice = new CDevice(display.Id),
                currentMode = display.Mode,
                Position = display.Position
            }).ToArray();
            return true;
        }

        /// <summary>
        /// One entry for each attached display, and entries with no display up to MIN_DISP_CFG.
        /// </summary>
        public bool GetConfiguration(ref CSystemConfig cfg)
        {
            DisplayFile file = DisplayFile.Read();
            if (null == file)
            {
                return false;
            }
            cfg.DispCfg = new CDispCfg[Math.Max(MIN_DISP_CFG, file.Displays.Count)];
            for (int nIndex = 0; nIndex < cfg.DispCfg.Length; nIndex++)
            {
                cfg.DispCfg[nIndex] = new CDispCfg { DisplayDev = new CDevice(nIndex < file.Displays.Count ? file.Displays[nIndex].Id : 0) };
            }
            return true;
        }

        /// <summary>
        /// The supported and current scaling bits of curDevice; none for a display not in the file.
        /// </summary>
        public bool GetAspectRatioSettings(ref CAspectOptions options)
        {
            Display display = DisplayFile.Find(options.curDevice.U32DeviceID);
            options.u32SupportedAspectOption = null == display ? 0 : display.SupportedScaling;
            options.u32CurrentAspectOption = null == display ? 0 : display.CurrentScaling;
            return null != display;
        }

        public bool GetDisplayDeviceInfo(ref CDeviceInfo info)
        {
            Display display = DisplayFile.Find(info.DisplayDev.U32DeviceID);
            if (null == display)
            {
                return false;
            }
            info.bIsHDMIDevice = display.Hdmi;
            info.bIsDisplayLinkDevice = display.DisplayLink;
            return true;
        }

        public bool GetS3DCaps(ref CS3DCaps caps)
        {
            Display display = DisplayFile.Find(caps.DisplayDev.U32DeviceID);
            if (null == display || null == display.S3D)
            {
                return false;
            }
            display.S3D.DisplayDev = caps.DisplayDev;
            caps = display.S3D;
            return true;
        }
    }
}
