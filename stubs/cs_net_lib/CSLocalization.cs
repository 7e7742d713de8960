// Replacement for cs_net_lib's localization: the program's language here is English, the
// language its texts are written in, so a text translates to itself.
using System.Windows.Forms;

namespace cs_net_lib
{
    public class CSLocalization
    {
        /// <summary>
        /// resources names the program's translations; English needs none.
        /// </summary>
        public CSLocalization(string resources)
        {
        }

        public string GetText(string text)
        {
            return text;
        }

        /// <summary>
        /// Passes the Text of the control and of every control in it through GetText.
        /// </summary>
        public void Localize(Control control)
        {
            control.Text = GetText(control.Text);
            foreach (Control child in control.Controls)
                Localize(child);
        }
    }
}
