/*
 * Description attribute whose text is looked up in the Translation resources for the current UI
 * culture once, during construction, and handed to the DescriptionAttribute base. A missing
 * translation falls back to the resource ID.
 */
using System.Text;
using System.ComponentModel;
using Calsaria.Mts.Measurement.Properties;
using System.Threading;

namespace Calsaria.Mts.Measurement
{
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        #region Implementation

        static private string strDescription = "";
        static private string strResourceID = "";

        public new string Description
        {
            get
            {
                return strDescription != null ? strDescription : strResourceID;
            }
        }
        #endregion

        #region Interface

        public LocalizedDescriptionAttribute(string strResourceID)
            : base(GetMessageFromResource(strResourceID))
        {
            LocalizedDescriptionAttribute.strResourceID = strResourceID;
        }

        #endregion

        #region Helper methods

        static private string GetMessageFromResource(string strResourceID)
        {
            // This method is static because it runs inside the base constructor call, before the
            // instance exists. It also stores the looked-up text in the static strDescription
            // field.
            strDescription = Translation.ResourceManager.GetString(strResourceID, Thread.CurrentThread.CurrentUICulture);

            if (strDescription != null)
                return strDescription;
            else
                return strResourceID;
        }

        #endregion
    }
}
