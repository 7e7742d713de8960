using System.Collections.Generic;

namespace CS_Classification_Interoperability
{
    //! @brief Utility class to hold converted classification data from the classification file row
    public class ExcelRow
    {
        //! @brief The name of nodes in the row
        public List<string> nodeNames;
        //! @brief The values of nodes in the row
        public List<string> descriptionValues;

        //! @brief Constructor method for initializing new classification row holder
        //! @returns Void
        public ExcelRow()
        {
            nodeNames = new List<string>();
            descriptionValues = new List<string>();
        }
    }
}
