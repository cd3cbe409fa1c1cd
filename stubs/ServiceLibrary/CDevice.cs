// Stand-in for the display driver's library: a display id is one bit, and its type is told by
// the bit alone.
namespace ServiceLibrary
{
    public class CDevice
    {
        private const uint CRT_IDS = 0x000F;
        private const uint TV_IDS = 0x00F0;
        private const uint DFP_IDS = 0xFFFF0F00;
        private const uint LFP_IDS = 0xF000;

        public uint U32DeviceID;

        public CDevice()
        {
        }

        public CDevice(uint u32DeviceID)
        {
            U32DeviceID = u32DeviceID;
        }

        public bool IsCRT()
        {
            return 0 != (U32DeviceID & CRT_IDS);
        }

        public bool IsTV()
        {
            return 0 != (U32DeviceID & TV_IDS);
        }

        public bool IsDFP()
        {
            return 0 != (U32DeviceID & DFP_IDS);
        }

        public bool IsLFP()
        {
            return 0 != (U32DeviceID & LFP_IDS);
        }

        public bool IsHDMI()
        {
            return HasDFP(true);
        }

        public bool IsNonHDMIDFP()
        {
            return HasDFP(false);
        }

        /// <summary>
        /// True when Displays.xml holds a DFP display of this mask that is HDMI as bHDMI says.
        /// </summary>
        private bool HasDFP(bool bHDMI)
        {
            DisplayFile file = DisplayFile.Read();
            return null != file && file.Displays.Exists(display => 0 != (display.Id & U32DeviceID & DFP_IDS) && display.Hdmi == bHDMI);
        }
    }
}
