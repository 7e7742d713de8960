// Stand-in for Tekla Structures: the selection in the model view, kept as the SELECTED marks of
// model.txt.
using System.Collections;

namespace Tekla.Structures.Model.UI
{
    public class ModelObjectSelector
    {
        public ModelObjectEnumerator GetSelectedObjects()
        {
            return new ModelObjectEnumerator(ModelStore.Objects.FindAll(o => o.IsSelected));
        }

        /// <summary>
        /// Makes exactly the given objects selected, writes model.txt and raises SelectionChange.
        /// </summary>
        public bool Select(ArrayList objects)
        {
            lock (ModelStore.Sync)
            {
                foreach (ModelObject modelObject in ModelStore.Objects)
                {
                    modelObject.IsSelected = false;
                    foreach (ModelObject selected in objects)
                    {
                        if (selected.Id == modelObject.Id)
                            modelObject.IsSelected = true;
                    }
                }
                ModelStore.Save();
            }
            Events.RaiseSelectionChange();
            return true;
        }
    }
}
