// Stand-in for the display driver's library: the driver information is taken from Displays.xml.
namespace ServiceLibrary
{
    // Takes the family ids that Displays.xml names; 0 is no supported graphics device.
    public enum GRAPHICS_FAMILY : uint
    {
    }

    public struct GRAPHICS_FAMILY_NAME
    {
        public uint checkForActiveIntelDisplays;
        public GRAPHICS_FAMILY eFamilyName;
    }

    public static class Settings
    {
        /// <summary>
        /// Fails when Displays.xml can't be read, or when active displays are asked for and none
        /// is attached.
        /// </summary>
        public static bool GetDisplayDriverInformation(ref GRAPHICS_FAMILY_NAME familyName)
        {
            DisplayFile file = DisplayFile.Read();
            if (null == file || (0 != familyName.checkForActiveIntelDisplays && 0 == file.Displays.Count))
            {
                return false;
            }
            familyName.eFamilyName = (GRAPHICS_FAMILY)file.FamilyId;
            return true;
        }

        public static bool IsIrisGraphics()
        {
            DisplayFile file = DisplayFile.Read();
            return null != file && file.IsIrisGraphics;
        }
    }
}
