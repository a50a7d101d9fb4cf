/*
 * Holds one column's layout as plain properties: the data property name, position, width and
 * visibility.
 */
namespace Calsaria.Mts
{
	public class SColumnSettings
	{
		string strDataPropertyName = "";
		int intPosition;
		int intWidth;
		bool blnIsVisible = true;

		public string DataPropertyName
		{
			get { return strDataPropertyName; }
			set { strDataPropertyName = value; }
		}

		public int Position
		{
			get { return intPosition; }
			set { intPosition = value; }
		}

		public int Width
		{
			get { return intWidth; }
			set { intWidth = value; }
		}

		public bool IsVisible
		{
			get { return blnIsVisible; }
			set { blnIsVisible = value; }
		}

      #region Constructors
      /// <summary>
      /// As the only constructor it sets every field, so the field initializers above are always
      /// overwritten.
      /// </summary>
      public SColumnSettings(string strDataPropertyName, int intPosition, int intWidth, bool blnIsVisible)
		{
			this.strDataPropertyName = strDataPropertyName;
			this.intPosition = intPosition;
			this.intWidth = intWidth;
			this.blnIsVisible = blnIsVisible;
		}
      #endregion
   }// End of SColumnSettings
}
