// Stand-in for Tekla Structures: the base of a plug-in's dialog. It keeps one value per bound
// control: SelectedIndex for a ComboBox, Checked for a CheckBox and Text for any other control.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace Tekla.Structures.Dialog
{
    public class ApplicationFormBase : Form
    {
        protected StructuresExtender structuresExtender = new StructuresExtender();
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        /// <summary>
        /// Only records the controls' current values. Tekla Structures' InitializeForm also loads
        /// the standard attribute values into the form.
        /// </summary>
        public void InitializeForm()
        {
            KeepControlValues();
        }

        public T GetAttributeValue<T>(Control control)
        {
            string attributeName;
            structuresExtender.AttributeNames.TryGetValue(control, out attributeName);
            return GetAttributeValue<T>(attributeName);
        }

        public T GetAttributeValue<T>(string attributeName)
        {
            object value;
            if (attributeName == null || !Values.TryGetValue(attributeName, out value))
                return default(T);
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public void SetAttributeValue(Control control, object value)
        {
            string attributeName;
            if (structuresExtender.AttributeNames.TryGetValue(control, out attributeName))
                Values[attributeName] = value;
        }

        internal void KeepControlValues()
        {
            foreach (KeyValuePair<Control, string> bound in structuresExtender.AttributeNames)
            {
                if (bound.Key is ComboBox)
                    Values[bound.Value] = ((ComboBox)bound.Key).SelectedIndex;
                else if (bound.Key is CheckBox)
                    Values[bound.Value] = ((CheckBox)bound.Key).Checked;
                else
                    Values[bound.Value] = bound.Key.Text;
            }
        }

        /// <summary>
        /// Puts the kept values into the bound controls; an index that a combo does not hold is
        /// left out.
        /// </summary>
        internal void PutValuesIntoControls()
        {
            foreach (KeyValuePair<Control, string> bound in structuresExtender.AttributeNames)
            {
                object value;
                if (!Values.TryGetValue(bound.Value, out value))
                    continue;
                if (bound.Key is ComboBox)
                {
                    var combo = (ComboBox)bound.Key;
                    int index = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                    if (index >= 0 && index < combo.Items.Count)
                        combo.SelectedIndex = index;
                }
                else if (bound.Key is CheckBox)
                    ((CheckBox)bound.Key).Checked = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                else
                    bound.Key.Text = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
