using System;
using System.Linq;
using System.Windows.Media.Media3D;
using Calsaria.Support.Units;
using System.ComponentModel;
using System.Windows.Media;

namespace Calsaria.Mts.Measurement
{
	/// <summary>
	/// Coordinates are rounded on every read and write to intDecimals places, midpoint away from
	/// zero; for example 1.2345675 with 6 decimals becomes 1.234568.
	/// </summary>
	[TypeConverter(typeof(CPoint3DTypeConverter))]
	[Serializable]
	public class CPoint3DEx : CPoint3D
	{
		#region Variables
		private int intDecimals = 6;					// Numerical precission of the coordinates

		/// <summary>
		/// The default offset of 10 is used by ToPoint3D to lift the point along the inclination
		/// axis for display.
		/// </summary>
		private CPoint3D ptHeight = new CPoint3D(10);	// Height of the point (increment of the perpendicular instrument, also to visualize the direction und fall of the point

		private CStep stpParentStep;					// Step from which point originated from (for point visualisation)

		private Boolean blnIsMouseHovered;				// TRUE: Mouse hovered over point; Make visulization bigger than normal of 3D point
		/// <summary>
		/// Set by the code that builds lines; this class only keeps the value.
		/// </summary>
		private Boolean blnIsFirstLinePoint;				// TRUE: Ist ein Punkt der erste Punkt beim partial Curn
		private Boolean blnIsFirstPartialPoint;			// TRUE: Ist der erste Punkt der geteilten Messstrecke

		// 3D visualization of points
		[NonSerialized]
		private BillboardTextVisual3DEx bbvPointValueX;			// X value of Point
		[NonSerialized]
		private BillboardTextVisual3DEx bbvPointValueY;			// Y value of Point
		[NonSerialized]
		private BillboardTextVisual3DEx bbvPointValueZ;			// Z value of Point

		[NonSerialized]
		private Visual3D vsPointEndCap;					// Visualization of a point
		[NonSerialized]
		private Visual3D vsFallingLineX;					// Visual 3D of falling line for X position
		[NonSerialized]
		private Visual3D vsFallingLineY;					// Visual 3d of falling line for Y position
		[NonSerialized]
		private Visual3D vsFallingLineZ;                   // Visual 3d of falling line for Z position
		#endregion

		#region Properties
		/// <summary>
		/// X coordinate; Value is round by given precission
		/// </summary>
		[TypeConverter(typeof(CLengthUnitTypeConverter))]
		public override double X
		{
			// Rounding is also applied on read, so a value placed straight in dblX, as the
			// constructors do, is still returned rounded.
			get { return Math.Round(dblX, intDecimals, MidpointRounding.AwayFromZero); }
			set { dblX = Math.Round(value, intDecimals, MidpointRounding.AwayFromZero); }
		}
		/// <summary>
		/// Y coordinate; Value is round by given precission
		/// </summary>
		[TypeConverter(typeof(CLengthUnitTypeConverter))]
		public override double Y
		{
			get { return Math.Round(dblY, intDecimals, MidpointRounding.AwayFromZero); }
			set { dblY = Math.Round(value, intDecimals, MidpointRounding.AwayFromZero); }
		}
		/// <summary>
		/// Z coordinate; Value is round by given precission
		/// </summary>
		[TypeConverter(typeof(CLengthUnitTypeConverter))]
		public override double Z
		{
			get { return Math.Round(dblZ, intDecimals, MidpointRounding.AwayFromZero); }
			set { dblZ = Math.Round(value, intDecimals, MidpointRounding.AwayFromZero); }
		}

		/// <summary>
		/// Get/ Set position increment of perpendicular instrument -> to visualize the direction of the measurement or fall (only used for the measured points of a workpiece)
		/// </summary>
		[Browsable(false)]
		public CPoint3D Height
		{
			get { return ptHeight; }
			set { ptHeight = value; }
		}

		/// <summary>
		/// Step from which point originated from (for point visualisation)
		/// </summary>
		[Browsable(false)]
		public CStep ParentStep
		{
			get { return this.stpParentStep; }
			set { this.stpParentStep = value; }
		}

		/// <summary>
		/// If the mouse is hovered over the visulaization
		/// </summary>
		[Browsable(false)]
		public Boolean IsMouseHovered
		{
			get { return this.blnIsMouseHovered; }
			set
			{
				this.blnIsMouseHovered = value;
			}
		}

		/// <summary>
		/// Is this point the first one in the given line ?
		/// </summary>
		[Browsable(false)]
		public bool IsFirstLinePoint 
		{ 
			get { return this.blnIsFirstLinePoint; } 
			set { this.blnIsFirstLinePoint = value; } 
		}

		/// <summary>
		/// Is this point the first one in the given part -> geteilter Messstrecke
		/// </summary>
		[Browsable(false)]
		public bool IsFirstPartialPoint
		{
			get { return this.blnIsFirstPartialPoint; }
			set { this.blnIsFirstPartialPoint = value; }
		}

		/// <summary>
		/// The point is shown while its step is shown.
		/// </summary>
		[Browsable(false)]
		public bool IsVisible => this.stpParentStep == null || this.stpParentStep.IsVisible;

		/// <summary>
		/// The point carries a measured value: its step has been measured.
		/// </summary>
		[Browsable(false)]
		public bool IsMeasurable => this.stpParentStep != null && this.stpParentStep.IsMeasured;

		/// <summary>
		/// The point belongs to the second (compared) figure of a comparison.
		/// </summary>
		[Browsable(false)]
		public bool IsComparativeMeasurePoint => this.stpParentStep?.ParentLine != null && this.stpParentStep.ParentLine.IsSecondFigureLine;

		/// <summary>
		/// The start point of a step that continues its line repeats the end point of the step
		/// before it; a partial measurement starting here is a new point.
		/// </summary>
		[Browsable(false)]
		public bool IsNotMeasurePointSame => this.stpParentStep?.ParentLine != null && ReferenceEquals(this.stpParentStep.Point1, this)
			&& !ReferenceEquals(this.stpParentStep.ParentLine.FirstStep, this.stpParentStep) && !this.blnIsFirstPartialPoint;

		/// <summary>
		/// A value label of the point is drawn.
		/// </summary>
		[Browsable(false)]
		public bool IsMeasurePointVisible => this.PointValue3DX != null || this.PointValue3DY != null || this.PointValue3DZ != null;

		/// <summary>
		/// Get number of this point in step
		/// </summary>
		[Browsable(false)]
		public int PointNumberInLine
		{
			get
			{
				if (this.stpParentStep != null)
				{
					// stpParent.Point1 = this ist der Startpunkt und hat daher PointNumberInStep == StepNumberInLine 
					// stpParent.Point2 ist der Endpunkt einers Schritt und muss daher immer StepNumberInLine +1 haben
					if (this.stpParentStep.Point1.Equals(this))     
						return this.stpParentStep.StepNumberInLine; 
					else 
						return this.stpParentStep.StepNumberInLine + 1;
				}
				else
					return 0;
			}
		}
		#endregion

		#region 3D Visualization
		/// <summary>
		/// X value of Point
		/// </summary>
		[Browsable(false)]
		public BillboardTextVisual3DEx PointValue3DX
		{
			get { return this.bbvPointValueX; }
			set { this.bbvPointValueX = value; }
		}

		/// <summary>
		/// Y value of Point
		/// </summary>
		[Browsable(false)]
		public BillboardTextVisual3DEx PointValue3DY
		{
			get { return this.bbvPointValueY; }
			set { this.bbvPointValueY = value; }
		}

		/// <summary>
		/// Z value of Point
		/// </summary>
		[Browsable(false)]
		public BillboardTextVisual3DEx PointValue3DZ
		{
			get { return this.bbvPointValueZ; }
			set { this.bbvPointValueZ = value; }
		}

		/// <summary>
		/// Visualization of a point
		/// </summary>
		[Browsable(false)]
		public Visual3D PointEndCap3D
		{
			get { return this.vsPointEndCap; }
			set { this.vsPointEndCap = value; }
		}

		/// <summary>
		/// Visual 3D of falling line for X axe
		/// </summary>
		[Browsable(false)]
		public Visual3D FallingLine3DX
		{
			get { return this.vsFallingLineX; }
			set { this.vsFallingLineX = value; }
		}

		/// <summary>
		/// Visual 3D of falling line for Y axe
		/// </summary>
		[Browsable(false)]
		public Visual3D FallingLine3DY
		{
			get { return this.vsFallingLineY; }
			set { this.vsFallingLineY = value; }
		}

		/// <summary>
		/// Visual 3D of falling line for Z axe
		/// </summary>
		[Browsable(false)]
		public Visual3D FallingLine3DZ
		{
			get { return this.vsFallingLineZ; }
			set { this.vsFallingLineZ = value; }
		}
		#endregion
		
		#region Constructor
		/// <summary>
		/// Default constructor where coordinates equale 0
		/// !!! This is only for serialisation !!!
		/// </summary>
		public CPoint3DEx() { }

		/// <summary>
		/// Default constructor where coordinates equale 0
		/// </summary>
		/// <param name="intDecimals">Numerical precission of decimals</param>
		public CPoint3DEx(int intDecimals)
		{
			// Only the precision is set; the coordinates keep their default of zero.
			this.intDecimals = intDecimals;
		}

		/// <summary>
		/// Create a new point by given coordinates
		/// </summary>
		/// <param name="dblX">Coordinate in X axe; Value is round by given precission</param>
		/// <param name="dblY">Coordinate in Y axe; Value is round by given precission</param>
		/// <param name="dblZ">Coordinate in Z axe; Value is round by given precission</param>
		public CPoint3DEx(double dblX, double dblY, double dblZ)
		{
			// This uses the field's default of 6 decimals, because no other precision can be given
			// here.
			this.dblX = Math.Round(dblX, this.intDecimals, MidpointRounding.AwayFromZero);
			this.dblY = Math.Round(dblY, this.intDecimals, MidpointRounding.AwayFromZero);
			this.dblZ = Math.Round(dblZ, this.intDecimals, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// Create a new point by given coordinates
		/// </summary>
		/// <param name="dblX">Coordinate in X axe; Value is round by given precission</param>
		/// <param name="dblY">Coordinate in Y axe; Value is round by given precission</param>
		/// <param name="dblZ">Coordinate in Z axe; Value is round by given precission</param>
		/// <param name="intDecimals">Numerical precission of decimals</param>
		public CPoint3DEx(double dblX, double dblY, double dblZ, int intDecimals)
		{
			// The base class keeps its own precision field, so both are set to round the same way.
			base.intDecimals = intDecimals;
			this.intDecimals = intDecimals;
			this.dblX = Math.Round(dblX, this.intDecimals, MidpointRounding.AwayFromZero);
			this.dblY = Math.Round(dblY, this.intDecimals, MidpointRounding.AwayFromZero);
			this.dblZ = Math.Round(dblZ, this.intDecimals, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// Create a new point by existing point
		/// </summary>
		/// <param name="pt">Point which should be cloned</param>
		public CPoint3DEx(CPoint3D pt)
		{
			// The source coordinates are rounded again to 6 places; the source's height and
			// visuals are not copied.
			this.dblX = Math.Round(pt.X, this.intDecimals, MidpointRounding.AwayFromZero);
			this.dblY = Math.Round(pt.Y, this.intDecimals, MidpointRounding.AwayFromZero);
			this.dblZ = Math.Round(pt.Z, this.intDecimals, MidpointRounding.AwayFromZero);
		}
		#endregion

		#region Functions

		#region Transformation
		/// <summary>
		/// Calculate a new point by shifting the existing point to the current location
		/// </summary>
		/// <returns>New point</returns>
		public CPoint3DEx ToAbsolute()
		{
			// Passing itself as the location gives (0,0,0) with the same height.
			return this.ToAbsolute(this);
		}

		/// <summary>
		/// Calculate a new point by shifting the existing point to the given location
		/// </summary>
		/// <param name="ptLocation">Location in which this point should be shifted to</param>
		/// <returns>New point</returns>
		public CPoint3DEx ToAbsolute(CPoint3DEx ptLocation)
		{
			// The result is this minus the location, rounded to 6 decimals; the height object is
			// shared, not copied.
			return new CPoint3DEx(this.X - ptLocation.X, this.Y - ptLocation.Y, this.Z - ptLocation.Z) { Height = this.ptHeight };
		}

		/// <summary>
		/// margin is not used here; the result is the same as the overload without it.
		/// </summary>
		public CPoint3DEx ToAbsolute(CPoint3D ptLocation, CMargin margin)
		{
			return new CPoint3DEx(this.X - ptLocation.X, this.Y - ptLocation.Y, this.Z - ptLocation.Z) { Height = this.ptHeight  };
		}

		/// <summary>
		/// Transform given point by this roation and translation.
		/// </summary>
		/// <param name="ptLocation">Location in which this point should be transformed to</param>
		/// <returns></returns>
		public CPoint3DEx Transform(CPoint3D ptLocation)
		{
			return this.Transform(ptLocation, false);
		}

		/// <summary>
		/// Transform this point by the given location in same rotation
		/// </summary>
		/// <param name="ptLocation"></param>
		/// <param name="blnTransformBack"></param>
		/// <returns>New point</returns>
		public CPoint3DEx Transform(CPoint3D ptLocation, Boolean blnTransformBack)
		{
			// The sign is -1 when going back; for example (1,2,3) with location (10,0,0) gives
			// (11,2,3), or (-9,2,3) going back. The precision of this point is kept.
			CPoint3DEx result = new CPoint3DEx(this.dblX + ptLocation.X * (blnTransformBack ? -1 : 1), this.dblY + ptLocation.Y * (blnTransformBack ? -1 : 1), this.dblZ + ptLocation.Z * (blnTransformBack ? -1 : 1), this.intDecimals);

			// Set parent step under
			result.ParentStep = this.stpParentStep;

			// Copy height
			result.Height = this.ptHeight;

			// Copy visuals
			result.bbvPointValueX = this.bbvPointValueX;
			result.bbvPointValueY = this.bbvPointValueY;
			result.bbvPointValueZ = this.bbvPointValueZ;
			// The visuals are shared by reference with this point, not copied; PointEndCap3D is
			// not passed to the result.
			result.FallingLine3DX = this.vsFallingLineX;
			result.FallingLine3DY = this.vsFallingLineY;
			result.FallingLine3DZ = this.vsFallingLineZ;

			return result;
		}

		/// <summary>
		/// Transform back given rotated line on its original location
		/// </summary>
		/// <param name="objLine">Line from which the orientation should be read out</param>
		/// <returns>New point</returns>
		public CPoint3DEx ToOriginalLocation(CLine objLine)
		{
			// Positive and negative directions are handled alike; any other direction returns this
			// same instance instead of a new point.
			switch (objLine.InclinationDirection)
			{
				case enmMeasurementDirection.PosX:
				case enmMeasurementDirection.NegX:
					return new CPoint3DEx(objLine.LineLocation.X, this.dblY, this.dblZ);

				case enmMeasurementDirection.PosY:
				case enmMeasurementDirection.NegY:
					return new CPoint3DEx(this.dblX, objLine.LineLocation.Y, this.dblZ);

				case enmMeasurementDirection.PosZ:
				case enmMeasurementDirection.NegZ:
					return new CPoint3DEx(this.dblX,this.dblY, objLine.LineLocation.Z);

				default:
					return this;
			}
		}

		/// <summary>
		/// Build the sum with the given Point
		/// </summary>
		/// <param name="pt">Point to add</param>
		/// <returns>New point</returns>
		public CPoint3DEx AddPoint(CPoint3DEx pt)
		{
			// The deep clone keeps the precision, parent step and visuals and gives a separate
			// height, so changing the result leaves this point as it was.
			CPoint3DEx ptLocation = (CPoint3DEx)this.Clone();
			// The sum goes through the X setter, so it is rounded to this point's precision.
			ptLocation.X = ptLocation.X + pt.X;
			ptLocation.Y = ptLocation.Y + pt.Y;
			ptLocation.Z = ptLocation.Z + pt.Z;

			return ptLocation;
		}

		/// <summary>
		/// Build the sum with the given Point
		/// </summary>
		/// <param name="pt">Point to add</param>
		/// <returns>New point</returns>
		public CPoint3DEx AddPoint(CPoint3D pt)
		{
			CPoint3DEx ptLocation = (CPoint3DEx)this.Clone();
			ptLocation.X = ptLocation.X + pt.X;
			ptLocation.Y = ptLocation.Y + pt.Y;
			ptLocation.Z = ptLocation.Z + pt.Z;

			return ptLocation;
		}
		#endregion

		#region ToPoint3D casting
		/// <summary>
		/// Cast this point to Point3D
		/// </summary>
		/// <returns>New point</returns>
		public Point3D ToPoint3D()
		{
			return this.ToPoint3D(1, enmMeasurementDirection.None);
		}

		/// <summary>
		/// Cast this point to Point3D
		/// </summary>
		/// <param name="dblAssessmentFactor">Assessment factor for the point elevavtion (based on relocation/ stability mode)</param>
		/// <returns>New point</returns>
		public Point3D ToPoint3D(double dblAssessmentFactor, enmMeasurementDirection inclinationDirection)
		{
			// The positive and negative directions move the same way; the sign comes only from the
			// height. For example PosZ with height Z 10 and factor 2 adds 20 to Z.
			switch (inclinationDirection)
			{
				case enmMeasurementDirection.PosX:
					return new Point3D(dblX + ptHeight.X * dblAssessmentFactor, dblY, dblZ);

				case enmMeasurementDirection.NegX:
					return new Point3D(dblX + ptHeight.X * dblAssessmentFactor, dblY, dblZ);

				case enmMeasurementDirection.PosY:
					return new Point3D(dblX, dblY + ptHeight.Y * dblAssessmentFactor, dblZ);

				case enmMeasurementDirection.NegY:
					return new Point3D(dblX, dblY + ptHeight.Y * dblAssessmentFactor, dblZ);

				case enmMeasurementDirection.PosZ:
					return new Point3D(dblX, dblY, dblZ + ptHeight.Z * dblAssessmentFactor);

				case enmMeasurementDirection.NegZ:
					return new Point3D(dblX, dblY, dblZ + ptHeight.Z * dblAssessmentFactor);

				// With no inclination direction the height is ignored.
				default:
					return new Point3D(dblX, dblY, dblZ);
			}
		}
		#endregion

		#region XML
		/// <summary>
		/// Write point coordinates to XML
		/// </summary>
		/// <param name="xw"></param>
		public override void WriteXml(System.Xml.XmlWriter xw)
		{
			this.WriteXml(xw, "point");
		}

		/// <summary>
		/// Write point coordinates to XML
		/// </summary>
		/// <param name="xw"></param>
		public override void WriteXml(System.Xml.XmlWriter xw, String strStartElementName)
		{
			xw.WriteStartElement(strStartElementName);
			// The stored fields are written, which already hold rounded values; XmlConvert keeps
			// the output independent of the culture.
			xw.WriteAttributeString("x", System.Xml.XmlConvert.ToString(this.dblX));
			xw.WriteAttributeString("y", System.Xml.XmlConvert.ToString(this.dblY));
			xw.WriteAttributeString("z", System.Xml.XmlConvert.ToString(this.dblZ));

			// Write Height
			xw.WriteStartElement("height");
			xw.WriteAttributeString("x", System.Xml.XmlConvert.ToString(this.ptHeight.X));
			xw.WriteAttributeString("y", System.Xml.XmlConvert.ToString(this.ptHeight.Y));
			xw.WriteAttributeString("z", System.Xml.XmlConvert.ToString(this.ptHeight.Z));
			xw.WriteEndElement();

			xw.WriteEndElement();
		}
		#endregion

		#region Compare functions
	
		/// <summary>
		/// Compare a point to this point; True if both points are the same
		/// </summary>
		/// <param name="pt">Point to compare with this point</param>
		/// <returns></returns>
		public bool Equals(CPoint3DEx pt)
		{
			return base.Equals(pt);
		}

		/// <summary>
		/// Compare a point to this point; True if both points are the same
		/// </summary>
		/// <param name="pt">Point to compare with this point</param>
		/// <param name="dblVariance">Given variance in which both points may differ</param>
		/// <returns></returns>
		public bool Equals(CPoint3DEx pt, double dblVariance)
		{
			return Equals(pt, false, dblVariance);
		}

		/// <summary>
		/// Compare a point to this point; True if both points are the same
		/// </summary>
		/// <param name="pt">Point to compare with this point</param>
		/// <param name="blnCompareHeights">If the heights of the points should also be compared</param>
		/// <param name="dblVariance">Given variance in which both points may differ</param>
		/// <returns></returns>
		public bool Equals(CPoint3DEx pt, bool blnCompareHeights, double dblVariance)
		{
			// With heights compared the variance is not used and the coordinates must match
			// exactly.
			if (blnCompareHeights)
				return base.Equals(pt) && this.ptHeight.X == pt.Height.X && this.ptHeight.Y == pt.Height.Y && this.ptHeight.Z == pt.Height.Z;
			else
				return base.Equals(pt, dblVariance);
		} 
		#endregion
		#endregion

		#region Base functions
		/// <summary>
		/// Clone point
		/// </summary>
		/// <returns>New point/ Deep-Copy</returns>
		public override object Clone()
		{
			// MemberwiseClone shares the parent step and the visuals; only the height gets its own
			// copy.
			CPoint3DEx pt = (CPoint3DEx)this.MemberwiseClone();
			pt.Height = (CPoint3D)this.Height.Clone();

			return pt;
		}

		/// <summary>
		/// Dispose physical point
		/// </summary>
		public void Dispose()
		{
			// Clear stored visuals
			this.bbvPointValueX = null;
			this.bbvPointValueY = null;
			this.bbvPointValueZ = null;
			this.vsPointEndCap = null;
			this.vsFallingLineX = null;
			this.vsFallingLineY = null;
			this.vsFallingLineZ = null;
		}
		#endregion
	}
}
