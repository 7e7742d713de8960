// Replacement for cs_net_lib's window placement: the dialog opens in the middle of the screen.
using System.Windows.Forms;

namespace cs_net_lib
{
    public class UIPosition
    {
        public UIPosition(Form form, bool centered)
        {
            if (centered)
                form.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
