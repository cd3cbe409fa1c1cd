using System;
using System.Windows;

namespace GfxUIHotKeyMenu.HelperClasses
{
    internal static class Errors
    {
        /// <summary>
        /// Shows strMessage in a message box titled with the kind of the exception.
        /// </summary>
        public static void ErrorMessageBox(string strMessage, Exception e)
        {
            MessageBox.Show(strMessage, e.GetType().Name, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
