/*
 * Reports designer mode as never active, so DataFolderSelector always runs its watcher and list
 * setup.
 */
using System.Windows.Forms;

namespace WcfRawDataReaderClient 
{
    static class DesignerMode 
    {
        public static bool IsActive 
        {
            get 
            {
                return false;
            }
        }
    }
}
