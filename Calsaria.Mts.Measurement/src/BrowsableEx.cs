/*
 * Attribute holding one enmPropertyVisibility value, which is given to the constructor and can be
 * read or replaced afterwards through the PropertyVisibility property.
 */
using System;

namespace Calsaria.Mts.Measurement
{
    public class BrowsableEx : Attribute
    {
        enmPropertyVisibility propertyVisibility; 

        public enmPropertyVisibility PropertyVisibility 
        {
            get { return this.propertyVisibility; }
            set { this.propertyVisibility = value; }
        }
        public BrowsableEx(enmPropertyVisibility propertyVisibility)
        {
            this.propertyVisibility = propertyVisibility;
        }
    }
}
