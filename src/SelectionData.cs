using Tekla.Structures.Model;

namespace CS_Classification_Interoperability
{
    /// <summary>
    /// What ApplyValueFromTreeToAssembly hands to Selection: the model, the attribute name and the
    /// code to look for, and the dialog that is told when the selection comes from the add-in.
    /// </summary>
    public class SelectionData
    {
        public Model model;
        public string udaName;
        public string value;
        public MainDialog mainDialog;
    }
}
