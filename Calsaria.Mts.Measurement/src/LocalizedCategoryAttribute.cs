/*
 * Category attribute whose text comes from the Translation resources in the current UI culture,
 * prefixed with tab characters derived from an enmPropertyCtgOrder value. CategoryAttribute asks
 * GetLocalizedString for the text, which ignores its argument and builds the text from the stored
 * resource ID and order. Refresh rewrites the text already held inside a property's category
 * attribute, so a later culture change shows up.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Reflection;
using Calsaria.Mts.Measurement.Properties;
using System.Threading;

namespace Calsaria.Mts.Measurement
{
    [AttributeUsage(AttributeTargets.Property)]
    public class LocalizedCategoryAttribute : System.ComponentModel.CategoryAttribute
    {
        #region Definitions

        #endregion

        #region Implementation

        private string strResourceID = "";
        private enmPropertyCtgOrder order;

        public string ResourceID
        {
            get
            { return strResourceID; }
            set
            {
                strResourceID = value;
                GetLocalizedString(strResourceID);
            }
        }

        // -----------------------------------------------------------------

        public enmPropertyCtgOrder Order
        {
            get { return this.order; }
            set { this.order = value; }
        }


        #endregion

        #region Interface

        public LocalizedCategoryAttribute(string strResourceID)
        { 
            this.strResourceID = strResourceID;
        }

        // -----------------------------------------------------------------

        public LocalizedCategoryAttribute(string strResourceID, enmPropertyCtgOrder order)
        {
            this.strResourceID = strResourceID;
            this.order = order;
        }
        #endregion

        #region Helper Functions

        private string GetMessageFromResource(string strResourceID)
        {
            return GetMessageFromResource(strResourceID, enmPropertyCtgOrder.First);
        }

        private string GetMessageFromResource(string strResourceID, enmPropertyCtgOrder order)
        {
            // First gets no prefix. Any other order gets 13 minus its integer value in tabs, so
            // lower values carry more tabs: a value of 3 gives 10 tabs. A value above 13 makes the
            // count negative, and the string constructor throws.
            string strOrder  = order == enmPropertyCtgOrder.First ? "" : 
                               new string('\t', 13 - (int)order);

            string strMsg = Translation.ResourceManager.GetString(strResourceID, Thread.CurrentThread.CurrentUICulture);

            // A resource ID with no translation is shown as the ID itself, still behind the tabs.
            string strTranslate = strOrder + (strMsg == null ? strResourceID : strMsg);
            
            if (strTranslate != null)
                return strTranslate;
            else
                return strResourceID;

        }

        protected override string GetLocalizedString(string value)
        {
            return GetMessageFromResource(this.strResourceID, this.order);
        }

        public void Refresh(object obj, string strPropertyName)
        {
        	FieldInfo    info     = null; 
        	CategoryAttribute attr = null; 

        	// Finds the category attribute on the named property through TypeDescriptor; an
        	// unknown property name yields null there and then a NullReferenceException.
        	attr = (CategoryAttribute) (System.ComponentModel.TypeDescriptor.GetProperties(obj.GetType())[strPropertyName].Attributes[typeof(System.ComponentModel.CategoryAttribute)]);

        	// Reads the private categoryValue field from the attribute's base type, which is
        	// CategoryAttribute only when the attribute found derives directly from it, as this
        	// class does.
        	info = attr.GetType().BaseType.GetField("categoryValue", BindingFlags.NonPublic | BindingFlags.Instance);

        	info.GetValue(attr);
        	info.SetValue(attr, GetMessageFromResource(strResourceID, this.order));
        	info.GetValue(attr);
        }

        #endregion

    }
}
