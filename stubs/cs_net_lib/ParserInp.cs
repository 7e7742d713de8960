// Replacement for cs_net_lib's objects.inp parser: reads the attribute definitions of objects.inp
// in the model folder.
using System.IO;
using System.Text.RegularExpressions;
using Tekla.Structures.Model;

namespace cs_net_lib
{
    public class ParserInp
    {
        public enum TargetTypes { STRING, INTEGER, FLOAT, OPTION, DATE }

        private static readonly Regex Attribute = new Regex("^\\s*attribute\\s*\\(\\s*\"([^\"]*)\"\\s*,\\s*\"[^\"]*\"\\s*,\\s*(\\w+)");
        private readonly Model _model;

        /// <summary>
        /// The last two arguments are not used by this replacement; the program passes null.
        /// </summary>
        public ParserInp(Model model, string inpFile, string environment)
        {
            _model = model;
        }

        /// <summary>
        /// Gives the type of the attribute that objects.inp defines as udaName: string, integer,
        /// float or distance, option, date. False when it is not defined or there is no such file.
        /// </summary>
        public bool GetUdaType(string udaName, out TargetTypes type)
        {
            type = TargetTypes.STRING;
            string file = Path.Combine(_model.GetInfo().ModelPath, "objects.inp");
            if (!File.Exists(file))
                return false;
            foreach (string line in File.ReadAllLines(file))
            {
                Match match = Attribute.Match(line);
                if (!match.Success || match.Groups[1].Value != udaName)
                    continue;
                switch (match.Groups[2].Value)
                {
                    case "string": type = TargetTypes.STRING; return true;
                    case "integer": type = TargetTypes.INTEGER; return true;
                    case "float":
                    case "distance": type = TargetTypes.FLOAT; return true;
                    case "option": type = TargetTypes.OPTION; return true;
                    case "date": type = TargetTypes.DATE; return true;
                }
            }
            return false;
        }
    }
}
