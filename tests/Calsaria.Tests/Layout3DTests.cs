using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using Calsaria.Mts.Measurement;
using Xunit;

namespace Calsaria.Tests
{
	/// <summary>
	/// Logic below the 3D layout that runs without a WPF window.
	/// </summary>
	public class Layout3DTests
	{
		/// <summary>
		/// A figure's margins go into the XML export as the "margin" element that CFigure.Read
		/// reads back with XmlConvert: rounded to 6 decimals, with a decimal point whatever the
		/// UI culture, and all six sides present.
		/// </summary>
		[Fact]
		public void MarginIsWrittenToXmlRoundedAndCultureIndependent()
		{
			CultureInfo objCulture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				CMargin objMargin = new CMargin(0.0012345678, 2.5, 0.1, 0.2, 0.3, 0.4);
				objMargin.Left = 0.0012345678;

				StringWriter sw = new StringWriter();
				using (XmlWriter xw = XmlWriter.Create(sw, new XmlWriterSettings { OmitXmlDeclaration = true }))
					objMargin.WriteXml(xw);

				XmlDocument doc = new XmlDocument();
				doc.LoadXml(sw.ToString());
				XmlElement xn = doc.DocumentElement;
				Assert.Equal("margin", xn.Name);
				Assert.Equal(0.001235, XmlConvert.ToDouble(xn.Attributes["left"].Value));
				Assert.Equal(2.5, XmlConvert.ToDouble(xn.Attributes["right"].Value));
				Assert.Equal(0.2, XmlConvert.ToDouble(xn.Attributes["front"].Value));
				Assert.Equal(0.1, XmlConvert.ToDouble(xn.Attributes["back"].Value));
				Assert.Equal(0.3, XmlConvert.ToDouble(xn.Attributes["top"].Value));
				Assert.Equal(0.4, XmlConvert.ToDouble(xn.Attributes["bottom"].Value));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = objCulture;
			}
		}
	}
}
