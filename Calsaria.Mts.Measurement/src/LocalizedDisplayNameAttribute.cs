/*
 * Display-name attribute that translates its resource ID from the Translation resources on every
 * read of DisplayName. The shown name therefore follows the current UI culture at the moment of
 * reading, not at construction.
 */
using System.Text;
using System.ComponentModel;
using Calsaria.Mts.Measurement.Properties;
using System.Threading;

namespace Calsaria.Mts.Measurement
{
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        #region Implementation

        private string strResourceID = "";

        public string ResourceID
        {
            get
            {
                return this.strResourceID;
            }
            set
            {
                // A new ID takes effect on the next DisplayName read, since no translated text is
                // kept.
                this.strResourceID = value;
            }
        }

        public override string DisplayName
        {
            get
            {
                return GetMessageFromResource(this.strResourceID);
            }
        }
        #endregion

        #region Interface

        public LocalizedDisplayNameAttribute(string strResourceID)
        {
            this.strResourceID = strResourceID;
        }

        #endregion

        #region Helper methods

        private static string GetMessageFromResource(string strResourceID)
        {
            // A null ID gives an empty name instead of being passed to the resource lookup.
            if (strResourceID == null)
                return "";

            string strMsg = Translation.ResourceManager.GetString(strResourceID, Thread.CurrentThread.CurrentUICulture);

            // An untranslated ID is shown as the ID itself.
            if (strMsg != null)
                return strMsg;
            else
                return strResourceID;
        }

        #endregion

    }
}
