// Stand-in for Tekla Structures: binds dialog controls to attribute names.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Tekla.Structures.Dialog
{
    public class StructuresExtender
    {
        /// <summary>
        /// The bound controls, in the order they were bound, with their attribute names.
        /// </summary>
        internal readonly Dictionary<Control, string> AttributeNames = new Dictionary<Control, string>();

        public void SetAttributeName(Control control, string attributeName)
        {
            if (attributeName != null)
                AttributeNames[control] = attributeName;
        }

        /// <summary>
        /// The type name is a hidden string here and nothing reads it: the kept value's type
        /// follows from the kind of control.
        /// </summary>
        public void SetAttributeTypeName(Control control, string attributeTypeName)
        {
        }

        /// <summary>
        /// The bound property is a hidden string here and nothing reads it: the kept value is
        /// SelectedIndex, Checked or Text by the kind of control.
        /// </summary>
        public void SetBindPropertyName(Control control, string bindPropertyName)
        {
        }
    }
}
