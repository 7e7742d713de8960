// Replacement for cs_net_lib's help hook-up: the help provider opens <keyword>.chm from the
// program's folder.
using System;
using System.IO;
using System.Windows.Forms;
using Tekla.Structures.Dialog.UIControls;

namespace cs_net_lib
{
    public class UIHelp
    {
        public UIHelp(Form form, HelpProvider helpProvider, SaveLoad saveLoad, string keyword)
        {
            helpProvider.HelpNamespace = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, keyword + ".chm");
        }
    }
}
