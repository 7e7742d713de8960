// Stand-in for Tekla Structures: walks a fixed list of model objects.
using System.Collections.Generic;

namespace Tekla.Structures.Model
{
    public class ModelObjectEnumerator
    {
        private readonly List<ModelObject> _objects;
        private int _index = -1;

        internal ModelObjectEnumerator(IEnumerable<ModelObject> objects)
        {
            lock (ModelStore.Sync)
            {
                _objects = new List<ModelObject>(objects);
            }
        }

        /// <summary>
        /// Ignored here. In Tekla Structures, false skips reading each object's data.
        /// </summary>
        public bool SelectInstances { get; set; }

        public ModelObject Current
        {
            get { return _objects[_index]; }
        }

        public bool MoveNext()
        {
            if (_index + 1 >= _objects.Count)
                return false;
            _index++;
            return true;
        }

        public int GetSize()
        {
            return _objects.Count;
        }
    }
}
