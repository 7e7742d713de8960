namespace CS_Classification_Interoperability
{
    public class UDAData
    {
        /// <summary>
        /// Class containing all properties of a Uda
        /// </summary>
        public string UDAName;
        /// <summary>
        /// This field determines how the attribute value is written: as text, integer, decimal or
        /// date.
        /// </summary>
        public Constants.dataType dataType;

        public UDAData(string UDAName, Constants.dataType dataType)
        {
            this.UDAName = UDAName;
            this.dataType = dataType;
        }

        /// <summary>
        /// Leaves UDAName null.
        /// </summary>
        public UDAData()
        {
        }


    }
}
