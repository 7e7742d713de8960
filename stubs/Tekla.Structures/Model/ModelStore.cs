// Stand-in for Tekla Structures: the model is the folder named by TS_MODEL_PATH (the current
// folder when unset), and its objects are the lines of model.txt in it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Tekla.Structures.Model
{
    /// <summary>
    /// The one copy of model.txt that every Model, selector and enumerator in the process works on.
    /// A line is ID, KIND, SELECTED (1 or 0) and then NAME=TYPE:VALUE attributes, all separated by
    /// tabs; TYPE is s (string), i (integer) or d (double, invariant culture).
    /// </summary>
    internal static class ModelStore
    {
        internal static readonly object Sync = new object();
        private static string _loadedFile;
        private static string _lastText;
        private static List<ModelObject> _objects = new List<ModelObject>();

        internal static string ModelPath
        {
            get
            {
                string path = Path.GetFullPath(Environment.GetEnvironmentVariable("TS_MODEL_PATH") ?? ".");
                return path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            }
        }

        internal static string FilePath
        {
            get { return Path.Combine(ModelPath, "model.txt"); }
        }

        /// <summary>
        /// The objects in file order, read again when TS_MODEL_PATH names another model.
        /// </summary>
        internal static List<ModelObject> Objects
        {
            get
            {
                EnsureLoaded();
                return _objects;
            }
        }

        internal static void EnsureLoaded()
        {
            lock (Sync)
            {
                if (_loadedFile != FilePath)
                    Load(FilePath, File.Exists(FilePath) ? File.ReadAllText(FilePath) : string.Empty);
            }
        }

        internal static ModelObject Find(string id)
        {
            return Objects.Find(o => o.Id == id);
        }

        private static void Load(string file, string text)
        {
            var objects = new List<ModelObject>();
            foreach (string line in text.Split('\n'))
            {
                string trimmed = line.TrimEnd('\r');
                if (trimmed.Trim().Length == 0 || trimmed.StartsWith("#"))
                    continue;
                string[] fields = trimmed.Split('\t');
                ModelObject modelObject = fields[1] == "Part" ? new Part() : fields[1] == "Assembly" ? new Assembly() : new ModelObject();
                modelObject.Id = fields[0];
                modelObject.Kind = fields[1];
                modelObject.IsSelected = fields[2] == "1";
                for (int i = 3; i < fields.Length; i++)
                {
                    int equals = fields[i].IndexOf('=');
                    string name = fields[i].Substring(0, equals);
                    string type = fields[i].Substring(equals + 1, 1);
                    string value = fields[i].Substring(equals + 3);
                    if (type == "i")
                        modelObject.Attributes[name] = int.Parse(value, CultureInfo.InvariantCulture);
                    else if (type == "d")
                        modelObject.Attributes[name] = double.Parse(value, CultureInfo.InvariantCulture);
                    else
                        modelObject.Attributes[name] = value;
                }
                objects.Add(modelObject);
            }
            _objects = objects;
            _loadedFile = file;
            _lastText = text;
        }

        /// <summary>
        /// Writes every object back to model.txt in the format it was read in.
        /// </summary>
        internal static void Save()
        {
            lock (Sync)
            {
                var text = new StringBuilder();
                foreach (ModelObject modelObject in Objects)
                {
                    text.Append(modelObject.Id).Append('\t').Append(modelObject.Kind).Append('\t').Append(modelObject.IsSelected ? "1" : "0");
                    foreach (KeyValuePair<string, object> attribute in modelObject.Attributes)
                    {
                        string type = attribute.Value is int ? "i" : attribute.Value is double ? "d" : "s";
                        text.Append('\t').Append(attribute.Key).Append('=').Append(type).Append(':')
                            .Append(Convert.ToString(attribute.Value, CultureInfo.InvariantCulture));
                    }
                    text.Append('\n');
                }
                _lastText = text.ToString();
                File.WriteAllText(FilePath, _lastText);
            }
        }

        /// <summary>
        /// Reads model.txt again when another program changed it, and tells whether the selection
        /// marks changed with it.
        /// </summary>
        internal static bool ReloadIfChangedOutside()
        {
            lock (Sync)
            {
                string before = SelectionMarks();
                string text = File.ReadAllText(FilePath);
                if (text == _lastText)
                    return false;
                Load(FilePath, text);
                return before != SelectionMarks();
            }
        }

        private static string SelectionMarks()
        {
            var marks = new StringBuilder();
            foreach (ModelObject modelObject in Objects)
                marks.Append(modelObject.Id).Append(modelObject.IsSelected ? "+" : "-");
            return marks.ToString();
        }
    }
}
