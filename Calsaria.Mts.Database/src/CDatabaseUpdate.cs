using System;

namespace Calsaria.Mts.Database
{
    /// <summary>
    /// A database update
    /// </summary>
    public class CDatabaseUpdate
    {
        /// <summary>
        /// Version Number
        /// </summary>
        public int Version
        {
            get { return intVersion; }
        }
        /// <summary>
        /// Resource Name
        /// </summary>
        public string ResourceName
        {
            get { return strResourceName; }
        }

        private int intVersion;
        private string strResourceName = "";

        public CDatabaseUpdate(int intVersion, string strResourceName)
        {
            this.intVersion = intVersion;
            this.strResourceName = strResourceName;
        }

        public CDatabaseUpdate(string strResourceName)
        {
            SplitResourceNameToVersion(strResourceName);
        }

        /// <summary>
        /// Tries to convert the resource name into version number and sql update resource name
        /// </summary>
        /// <param name="strResourceName"></param>
        private void SplitResourceNameToVersion(string strResourceName)
        {
            int intIndex = strResourceName.LastIndexOf("_");

            if (intIndex > 0)
            {
                intVersion = System.Convert.ToInt32(strResourceName.Substring(intIndex + 1));
                this.strResourceName = strResourceName;
            }
        }

    }
}
