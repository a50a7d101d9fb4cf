/*
 * Gives a property grid an object's properties sorted by a PropertyOrder number, then by name.
 * GetProperties ranks each descriptor through GetOrder and passes the sorted names to the
 * collection's Sort.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Calsaria.Mts.Measurement
{
  /// <summary>
  /// Lists the properties of an object in the order of their PropertyOrder attribute; those
  /// without one follow by name.
  /// </summary>
  public class CPropertySortConverter : ExpandableObjectConverter
  {
    public override bool GetPropertiesSupported(ITypeDescriptorContext context)
    {
      return true;
    }

    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
    {
      PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value, attributes);
      List<PropertyDescriptor> lstProperties = pdc.Cast<PropertyDescriptor>().ToList();
      string[] arrNames = lstProperties
          .OrderBy(pd => GetOrder(pd))
          .ThenBy(pd => pd.Name)
          .Select(pd => pd.Name)
          .ToArray();
      return pdc.Sort(arrNames);
    }

    private static int GetOrder(PropertyDescriptor pd)
    {
      PropertyOrderAttribute attr = pd.Attributes[typeof(PropertyOrderAttribute)] as PropertyOrderAttribute;
      // A property without the attribute gets int.MaxValue, so it comes after every ordered one;
      // ties, these included, fall back to the name.
      return attr == null ? int.MaxValue : attr.Order;
    }
  }
}
