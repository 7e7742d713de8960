// Stand-in for Tekla Structures: an object of model.txt and its user-defined attributes.
using System.Collections.Generic;

namespace Tekla.Structures.Model
{
    public class ModelObject
    {
        internal string Id;
        internal string Kind;
        internal bool IsSelected;
        internal readonly Dictionary<string, object> Attributes = new Dictionary<string, object>();

        public bool GetUserProperty(string name, ref string value)
        {
            return Get(name, ref value);
        }

        public bool GetUserProperty(string name, ref int value)
        {
            return Get(name, ref value);
        }

        public bool GetUserProperty(string name, ref double value)
        {
            return Get(name, ref value);
        }

        public bool SetUserProperty(string name, string value)
        {
            return Set(name, value);
        }

        public bool SetUserProperty(string name, int value)
        {
            return Set(name, value);
        }

        public bool SetUserProperty(string name, double value)
        {
            return Set(name, value);
        }

        /// <summary>
        /// Reads the object again from the model: true while it exists there.
        /// </summary>
        public bool Select()
        {
            // Only checks that the id still exists and copies nothing into this object. Tekla
            // Structures' Select reloads the object's properties from the model.
            return ModelStore.Find(Id) != null;
        }

        private bool Get<T>(string name, ref T value)
        {
            lock (ModelStore.Sync)
            {
                object stored;
                if (name == null || !Attributes.TryGetValue(name, out stored) || !(stored is T))
                    return false;
                value = (T)stored;
                return true;
            }
        }

        private bool Set(string name, object value)
        {
            if (string.IsNullOrEmpty(name))
                return false;
            lock (ModelStore.Sync)
            {
                Attributes[name] = value;
                ModelStore.Save();
            }
            return true;
        }
    }

    public class Part : ModelObject
    {
    }

    public class Assembly : ModelObject
    {
    }
}
