// Stand-in for Tekla Structures: model events. A registered Events watches model.txt; a change
// of its selection marks by another program raises SelectionChange, and deleting the file (the
// stand-in for closing Tekla Structures) raises TeklaStructuresExit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Tekla.Structures.Model
{
    public class Events
    {
        public delegate void SelectionChangeDelegate();
        public delegate void TeklaStructuresExitDelegate();

        public event SelectionChangeDelegate SelectionChange;
        public event TeklaStructuresExitDelegate TeklaStructuresExit;

        private static readonly List<Events> Registered = new List<Events>();
        private Timer _watch;
        private bool _modelFileSeen;

        public void Register()
        {
            lock (Registered)
            {
                Registered.Add(this);
            }
            ModelStore.EnsureLoaded();
            _modelFileSeen = File.Exists(ModelStore.FilePath);
            _watch = new Timer(state => Watch(), null, 500, 500);
        }

        public void UnRegister()
        {
            lock (Registered)
            {
                Registered.Remove(this);
            }
            if (_watch != null)
                _watch.Dispose();
            _watch = null;
        }

        /// <summary>
        /// Raises SelectionChange on every registered Events, as the model does when its selection
        /// changes.
        /// </summary>
        internal static void RaiseSelectionChange()
        {
            List<Events> registered;
            lock (Registered)
            {
                registered = new List<Events>(Registered);
            }
            foreach (Events events in registered)
            {
                if (events.SelectionChange != null)
                    events.SelectionChange();
            }
        }

        private void Watch()
        {
            if (!File.Exists(ModelStore.FilePath))
            {
                if (!_modelFileSeen)
                    return;
                UnRegister();
                if (TeklaStructuresExit != null)
                    TeklaStructuresExit();
                return;
            }
            _modelFileSeen = true;
            bool selectionChanged;
            try
            {
                selectionChanged = ModelStore.ReloadIfChangedOutside();
            }
            catch (Exception)
            {
                // The file is being written by another program; it is read on the next tick.
                return;
            }
            if (selectionChanged && SelectionChange != null)
                SelectionChange();
        }
    }
}
