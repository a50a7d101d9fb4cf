/*
 * Attribute that loads a named image from the assembly resources as soon as it is constructed, so
 * an Image is ready to read alongside the name it was looked up by.
 */
using System;
using System.Drawing;
using Calsaria.Mts.Measurement.Properties;

namespace Calsaria.Mts.Measurement
{
    [AttributeUsage(AttributeTargets.All)]
    public class ImageAttribute : Attribute
    {
        #region Implementation

        private Image imgImageResource;
        private string strImageResourceName = "";

        public string ImageResourceName
        {
            get { return this.strImageResourceName; }
        }

        public System.Drawing.Image ImageResource
        {
            get { return imgImageResource; }
            set { imgImageResource = value; }
        }


        #endregion

        #region Interface

        public ImageAttribute(string strImageResourceName)
        {
            object obj = Resources.ResourceManager.GetObject(strImageResourceName);

            this.strImageResourceName = strImageResourceName;

            // An unknown resource name leaves ImageResource null, while ImageResourceName still
            // keeps the name.
            if (obj != null)
            {
                // Icons are converted to bitmaps so callers get an Image; any other resource type
                // that is not an Image makes the cast throw.
                this.imgImageResource = 
                    obj.GetType() == typeof(Icon) ?
                        ((Icon)Resources.ResourceManager.GetObject(strImageResourceName)).ToBitmap() : 
                        (System.Drawing.Image)Resources.ResourceManager.GetObject(strImageResourceName);
            }
        }

        #endregion
    }
}
