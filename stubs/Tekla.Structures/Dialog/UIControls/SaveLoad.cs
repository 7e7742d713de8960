// Stand-in for Tekla Structures: the bar that saves and loads a dialog's bound values as
// NAME=VALUE lines in <model>/attributes/<name>.<form's Name>.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Tekla.Structures.Dialog.UIControls
{
    public class SaveLoad : UserControl
    {
        public enum HelpFileTypeEnum { General }

        public event EventHandler AttributesLoadClicked;
        public event EventHandler AttributesLoaded;
        public event EventHandler AttributesSaveClicked;
        public event EventHandler AttributesSaveAsClicked;

        private readonly ComboBox _nameBox = new ComboBox();
        private string _currentName = "standard";

        public SaveLoad()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            panel.Controls.Add(MakeButton("Load", LoadClicked));
            _nameBox.Width = 200;
            _nameBox.Text = _currentName;
            _nameBox.DropDown += (sender, e) => ListSavedNames();
            panel.Controls.Add(_nameBox);
            panel.Controls.Add(MakeButton("Save", SaveClicked));
            panel.Controls.Add(MakeButton("Save as", SaveAsClicked));
            Controls.Add(panel);
        }

        /// <summary>
        /// These help settings are kept but unused. This stub has no help button, while Tekla
        /// Structures' bar opens help from them.
        /// </summary>
        public HelpFileTypeEnum HelpFileType { get; set; }
        public string HelpKeyword { get; set; }
        public string HelpUrl { get; set; }
        /// <summary>
        /// Unused here, because Save as takes the name typed into the combo. Tekla Structures' bar
        /// has its own save-as field, whose text this sets.
        /// </summary>
        public string SaveAsText { get; set; }
        public string UserDefinedHelpFilePath { get; set; }

        private static Button MakeButton(string text, EventHandler click)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }

        private static string Folder
        {
            get { return Path.Combine(Model.ModelStore.ModelPath, "attributes"); }
        }

        private string FilePath(string name)
        {
            return Path.Combine(Folder, name + "." + FindForm().Name);
        }

        private void ListSavedNames()
        {
            _nameBox.Items.Clear();
            if (!Directory.Exists(Folder))
                return;
            // Lists only the model's attributes folder. Tekla Structures also offers saved files
            // from its project, firm and system folders.
            foreach (string file in Directory.GetFiles(Folder, "*." + FindForm().Name))
                _nameBox.Items.Add(Path.GetFileNameWithoutExtension(file));
        }

        private void LoadClicked(object sender, EventArgs e)
        {
            if (AttributesLoadClicked != null)
                AttributesLoadClicked(this, EventArgs.Empty);
            var form = (ApplicationFormBase)FindForm();
            string file = FilePath(_nameBox.Text);
            if (!File.Exists(file))
                return;
            foreach (string line in File.ReadAllLines(file))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                    form.Values[line.Substring(0, equals)] = line.Substring(equals + 1);
            }
            _currentName = _nameBox.Text;
            form.PutValuesIntoControls();
            if (AttributesLoaded != null)
                AttributesLoaded(this, EventArgs.Empty);
        }

        private void SaveClicked(object sender, EventArgs e)
        {
            if (AttributesSaveClicked != null)
                AttributesSaveClicked(this, EventArgs.Empty);
            Save(_currentName);
        }

        private void SaveAsClicked(object sender, EventArgs e)
        {
            if (AttributesSaveAsClicked != null)
                AttributesSaveAsClicked(this, EventArgs.Empty);
            Save(_nameBox.Text);
        }

        private void Save(string name)
        {
            var form = (ApplicationFormBase)FindForm();
            form.KeepControlValues();
            var lines = new List<string>();
            foreach (KeyValuePair<string, object> value in form.Values)
                lines.Add(value.Key + "=" + Convert.ToString(value.Value, CultureInfo.InvariantCulture));
            Directory.CreateDirectory(Folder);
            File.WriteAllLines(FilePath(name), lines);
            _currentName = name;
            _nameBox.Text = name;
        }
    }
}
