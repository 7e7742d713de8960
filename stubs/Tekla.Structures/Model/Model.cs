// Stand-in for Tekla Structures: the connection to the model of ModelStore.
namespace Tekla.Structures.Model
{
    public class Model
    {
        public ModelInfo GetInfo()
        {
            return new ModelInfo { ModelPath = ModelStore.ModelPath };
        }

        public ModelSelector GetModelObjectSelector()
        {
            return new ModelSelector();
        }
    }

    public class ModelInfo
    {
        /// <summary>
        /// The model folder's full path, with no trailing separator.
        /// </summary>
        public string ModelPath { get; set; }
    }

    public class ModelSelector
    {
        public ModelObjectEnumerator GetAllObjects()
        {
            return new ModelObjectEnumerator(ModelStore.Objects);
        }
    }
}
