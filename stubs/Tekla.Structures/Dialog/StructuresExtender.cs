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
        private readonly Dictionary<Control, string> _attributeTypeNames = new Dictionary<Control, string>();
        private readonly Dictionary<Control, string> _bindPropertyNames = new Dictionary<Control, string>();

        public void SetAttributeName(Control control, string attributeName)
        {
            if (attributeName != null)
                AttributeNames[control] = attributeName;
        }

        public void SetAttributeTypeName(Control control, string attributeTypeName)
        {
            _attributeTypeNames[control] = attributeTypeName;
        }

        public void SetBindPropertyName(Control control, string bindPropertyName)
        {
            _bindPropertyNames[control] = bindPropertyName;
        }
    }
}
