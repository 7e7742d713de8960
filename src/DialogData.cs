using System.Collections.Generic;
using cs_net_lib;
using Tekla.Structures.Model;

namespace CS_Classification_Interoperability
{
    /// <summary>
    /// What applyButton_Click hands to UdaWriter: the selected objects and the parallel lists of
    /// attribute names, values and target types.
    /// </summary>
    public class DialogData
    {
        public ModelObjectEnumerator modelObjects;
        public List<string> udaName;
        public List<string> value;
        public List<ParserInp.TargetTypes> targetType;
    }
}
