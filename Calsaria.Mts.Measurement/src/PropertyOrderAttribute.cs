/*
 * Property-only attribute holding one integer, fixed by the constructor and exposed read-only
 * through Order.
 */
using System;

namespace Calsaria.Mts.Measurement
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        private int intOrder = 0;

        public PropertyOrderAttribute(int intOrder)
        {
            this.intOrder = intOrder;
        }

        public int Order
        {
            get { return this.intOrder; }
        }
    }
}
