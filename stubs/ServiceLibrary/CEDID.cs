// Stand-in for the display driver's library: a display's EDID gives only the monitor name that
// Displays.xml holds for it.
namespace ServiceLibrary
{
    public class CEDID
    {
        public class CEDID_V1_Block
        {
            public CDevice DisplayDev = new CDevice();
            internal string strMonitorName = string.Empty;

            public string MonitorName()
            {
                return strMonitorName;
            }
        }

        /// <summary>
        /// Fails for a display that is not in the file.
        /// </summary>
        public bool GetEDIDBlock(ref CEDID_V1_Block block)
        {
            Display display = DisplayFile.Find(block.DisplayDev.U32DeviceID);
            if (null == display)
            {
                return false;
            }
            block.strMonitorName = display.MonitorName;
            return true;
        }
    }
}
