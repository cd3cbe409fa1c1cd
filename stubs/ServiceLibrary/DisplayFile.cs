// Stand-in for the display driver's library: the attached displays are read from Displays.xml
// beside the program instead of from the driver.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace ServiceLibrary
{
    public enum CUIImpOrdinal
    {
        UI_IMP_PRIMARY = 1,
        UI_IMP_SECONDARY,
        UI_IMP_TERTIARY
    }

    public enum eCUIS3DFormat
    {
        eS3DSideBySide,
        eS3DTopBottom,
        eS3DNonStereo
    }

    public enum DesktopMode
    {
        Single,
        Clone,
        Twin,
        Extended
    }

    /// <summary>
    /// The contents of Displays.xml: the desktop mode, the driver information and one Display
    /// element for each attached display.
    /// </summary>
    [XmlRoot("Displays")]
    public class DisplayFile
    {
        [XmlAttribute] public DesktopMode DesktopMode;
        [XmlAttribute] public uint FamilyId;
        [XmlAttribute] public bool IsIrisGraphics;
        [XmlElement("Display")] public List<Display> Displays = new List<Display>();

        /// <summary>
        /// The file is read again on each call, so an edit shows at the next refresh. Returns null
        /// when it can't be read.
        /// </summary>
        internal static DisplayFile Read()
        {
            try
            {
                using (Stream stream = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Displays.xml")))
                {
                    return (DisplayFile)new XmlSerializer(typeof(DisplayFile)).Deserialize(stream);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The display whose id is u32DeviceID, or null.
        /// </summary>
        internal static Display Find(uint u32DeviceID)
        {
            DisplayFile file = Read();
            return null == file ? null : file.Displays.Find(display => display.Id == u32DeviceID);
        }
    }

    public class Display
    {
        [XmlAttribute] public uint Id;
        [XmlAttribute] public bool Hdmi;
        [XmlAttribute] public bool DisplayLink;
        [XmlAttribute] public string MonitorName = string.Empty;
        [XmlAttribute] public CUIImpOrdinal Ordinal;
        [XmlAttribute] public uint SupportedScaling;
        [XmlAttribute] public uint CurrentScaling;
        public CDisplayConfig.CRect Position = new CDisplayConfig.CRect();
        public CDisplayConfig.CMode Mode = new CDisplayConfig.CMode();
        // Absent for a display without stereo 3D.
        public CDisplayConfig.CS3DCaps S3D;
    }
}
