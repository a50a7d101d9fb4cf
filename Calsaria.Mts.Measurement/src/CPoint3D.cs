/*
 * Represents a mutable 3D coordinate with three double fields and a per-instance precision,
 * intDecimals (10 by default). The X, Y and Z getters, most constructors and the conversions round
 * to that precision with MidpointRounding.AwayFromZero. Arithmetic operators and helper methods
 * work on a memberwise clone, so results keep the left operand's precision, Tag and PointChanged
 * subscribers. Setting X or Y on such a clone raises PointChanged for those subscribers.
 * Conversion methods project the point onto a 2D plane for drawing, or turn it into a WPF Point3D
 * or XML. Equals compares either exactly or within a tolerance whose decimal count sets the
 * rounding.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Drawing.Design;
using System.Windows.Media.Media3D;


namespace Calsaria.Mts.Measurement
{
    [Serializable()]
    [TypeConverter(typeof(CPoint3DTypeConverter))]
    public class CPoint3D : ICloneable, IEquatable<CPoint3D>
    {

        /// <summary>
        /// Handlers get ptOld, a memberwise clone taken before the change, and ptNew, the live
        /// instance itself, so ptNew keeps changing after the handler returns.
        /// </summary>
        public delegate void Point3DChangedHandler(CPoint3D ptOld, CPoint3D ptNew);
        


        #region Fields

        

        /// <summary>
        /// Raw coordinate, which may hold more digits than X returns because the setter and AddX
        /// store values unrounded.
        /// </summary>
        protected Double dblX;
        /// <summary>
        /// Digits kept by the getters and by rounding in constructors and conversions; Math.Round
        /// only accepts 0 to 15, so other values make those calls throw. As a field initializer it
        /// is already 10 when constructor bodies run.
        /// </summary>
        public Int32 intDecimals = 10;
        protected Double dblY;
        protected Double dblZ;

        #endregion

        #region Properties

        // Event-Handler reference
        public event Point3DChangedHandler PointChanged;


        [BrowsableEx(enmPropertyVisibility.Always)]
        [TypeConverter(typeof(CLengthUnitTypeConverter))]
        public virtual Double X
        {
            // Returns a rounded view and leaves dblX as stored, e.g. dblX = 1.23456 with
            // intDecimals = 3 reads as 1.235.
            get { return Math.Round(dblX, intDecimals, MidpointRounding.AwayFromZero); }
            set
            {
                // Snapshot taken before the assignment so handlers can see the old coordinates.
                CPoint3D pt = (CPoint3D)this.Clone();
                this.dblX = value;
                if(PointChanged != null)
                    PointChanged(pt, this);
            }
        }

        [BrowsableEx(enmPropertyVisibility.Always)]
        [TypeConverter(typeof(CLengthUnitTypeConverter))]
        public virtual Double Y
        {
            get { return Math.Round(dblY, intDecimals, MidpointRounding.AwayFromZero); }
            set
            {
                CPoint3D pt = (CPoint3D)this.Clone();
                this.dblY = value;
                if(PointChanged != null)
                    PointChanged(pt, this);
            }
        }

        [BrowsableEx(enmPropertyVisibility.Always)]
        [TypeConverter(typeof(CLengthUnitTypeConverter))]
        public virtual Double Z
        {
            get { return Math.Round(dblZ, intDecimals, MidpointRounding.AwayFromZero); }
            // Stores the value unrounded and raises no PointChanged.
            set { this.dblZ = value; }
        }

        [Browsable(false)]
        public object Tag { get; set; }
            

        #endregion

        #region Constructors

        public CPoint3D() { }

        /// <summary>
        /// Only sets the precision; the coordinates stay 0.
        /// </summary>
        public CPoint3D(Int32 intDecimals)
        {
            this.intDecimals = intDecimals;
        }

        /// <summary>
        /// Rounds to the default 10 digits, because the field initializer has already run before
        /// this body.
        /// </summary>
        public CPoint3D(Double dblX, Double dblY, Double dblZ)
        {
            this.dblX = Math.Round(dblX, intDecimals, MidpointRounding.AwayFromZero);
            this.dblY = Math.Round(dblY, intDecimals, MidpointRounding.AwayFromZero);
            this.dblZ = Math.Round(dblZ, intDecimals, MidpointRounding.AwayFromZero);
        }

        public CPoint3D(Double dblX, Double dblY, Double dblZ, Int32 intDecimals)
        {
            // The precision must be set first so the coordinates are rounded with it and not with
            // the default 10.
            this.intDecimals = intDecimals;
            this.dblX = Math.Round(dblX, intDecimals, MidpointRounding.AwayFromZero);
            this.dblY = Math.Round(dblY, intDecimals, MidpointRounding.AwayFromZero);
            this.dblZ = Math.Round(dblZ, intDecimals, MidpointRounding.AwayFromZero);
        }


        /// <summary>
        /// Takes the source's rounded X, Y and Z and rounds them again to this instance's default
        /// 10 digits; the source's intDecimals, Tag and subscribers are not carried over, and a
        /// null pt throws.
        /// </summary>
        public CPoint3D(CPoint3D pt)
        {
            this.dblX = Math.Round(pt.X, intDecimals, MidpointRounding.AwayFromZero);
            this.dblY = Math.Round(pt.Y, intDecimals, MidpointRounding.AwayFromZero);
            this.dblZ = Math.Round(pt.Z, intDecimals, MidpointRounding.AwayFromZero);
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Adds the rounded argument to the raw field without rounding the sum and without raising
        /// PointChanged.
        /// </summary>
        public void AddX(Double dblX)
        {
            this.dblX = this.dblX + Math.Round(dblX, intDecimals, MidpointRounding.AwayFromZero);
        }
        public void AddY(Double dblY)
        {
            this.dblY = this.dblY + Math.Round(dblY, intDecimals, MidpointRounding.AwayFromZero);
        }
        public void AddZ(Double dblZ)
        {
            this.dblZ = this.dblZ + Math.Round(dblZ, intDecimals, MidpointRounding.AwayFromZero);
        }
        
        /// <summary>
        /// Works on a clone, so this point stays unchanged. The X and Y assignments raise
        /// PointChanged on the clone, which shares this point's subscribers. Each component is the
        /// rounded current value plus pt's value rounded to this point's precision.
        /// </summary>
        public CPoint3D AddPoint(CPoint3D pt)
        {
            CPoint3D ptNew = (CPoint3D)this.Clone();
            ptNew.X = ptNew.X + Math.Round(pt.X, intDecimals, MidpointRounding.AwayFromZero);
            ptNew.Y = ptNew.Y + Math.Round(pt.Y, intDecimals, MidpointRounding.AwayFromZero);
            ptNew.Z = ptNew.Z + Math.Round(pt.Z, intDecimals, MidpointRounding.AwayFromZero);

            return ptNew;
        }

        /// <summary>
        /// Subtracts on a clone like AddPoint, using pt's getters without extra rounding; the X and
        /// Y assignments notify this point's subscribers.
        /// </summary>
        public CPoint3D SubstitutePoint(CPoint3D pt)
        {
            CPoint3D ptNew = (CPoint3D)this.Clone();
            ptNew.X = ptNew.X - pt.X;
            ptNew.Y = ptNew.Y - pt.Y;
            ptNew.Z = ptNew.Z - pt.Z;

            return ptNew;
        }

        /// <summary>
        /// The result is a clone of pt1, so it keeps pt1's precision and Tag; a null operand
        /// throws.
        /// </summary>
        static public CPoint3D operator + (CPoint3D pt1, CPoint3D pt2)
        {
            CPoint3D ptNew = (CPoint3D)pt1.Clone();
            ptNew.X = ptNew.X + pt2.X;
            ptNew.Y = ptNew.Y + pt2.Y;
            ptNew.Z = ptNew.Z + pt2.Z;

            return ptNew;
        }

        /// <summary>
        /// Adds the same scalar to all three components, e.g. (1, 2, 3) + 0.5 gives (1.5, 2.5,
        /// 3.5).
        /// </summary>
        static public CPoint3D operator +(CPoint3D pt1, Double dblValue)
        {
            CPoint3D ptNew = (CPoint3D)pt1.Clone();
            ptNew.X = ptNew.X + dblValue;
            ptNew.Y = ptNew.Y + dblValue;
            ptNew.Z = ptNew.Z + dblValue;

            return ptNew;
        }

        static public CPoint3D operator -(CPoint3D pt1, CPoint3D pt2)
        {
            CPoint3D ptNew = (CPoint3D)pt1.Clone();
            ptNew.X = ptNew.X - pt2.X;
            ptNew.Y = ptNew.Y - pt2.Y;
            ptNew.Z = ptNew.Z - pt2.Z;

            return ptNew;
        }

        static public CPoint3D operator *(CPoint3D pt1, Double dblValue)
        {
            CPoint3D ptNew = (CPoint3D)pt1.Clone();
            ptNew.X = ptNew.X * dblValue;
            ptNew.Y = ptNew.Y * dblValue;
            ptNew.Z = ptNew.Z * dblValue;

            return ptNew;
        }

        /// <summary>
        /// Double division does not throw, so dividing by 0 gives infinite or NaN components.
        /// </summary>
        static public CPoint3D operator /(CPoint3D pt1, Double dblValue)
        {
            CPoint3D ptNew = (CPoint3D)pt1.Clone();
            ptNew.X = ptNew.X / dblValue;
            ptNew.Y = ptNew.Y / dblValue;
            ptNew.Z = ptNew.Z / dblValue;

            return ptNew;
        }


        public virtual CPoint3D ToAbsolute()
        {
            return ToAbsolute(this); 
        }

        /// <summary>
        /// Subtracts ptLocation component-wise and rounds the result to this point's precision.
        /// </summary>
        public virtual CPoint3D ToAbsolute(CPoint3D ptLocation)
        {
            return new CPoint3DEx(
                Math.Round(this.X - ptLocation.X, intDecimals, MidpointRounding.AwayFromZero),
                Math.Round(this.Y - ptLocation.Y, intDecimals, MidpointRounding.AwayFromZero),
                Math.Round(this.Z - ptLocation.Z, intDecimals, MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// Also subtracts the margin: Left from X, Front from Y and Bottom from Z. Example: X = 50,
        /// ptLocation.X = 10 and margin.Left = 5 give 35. The result is a plain CPoint3D with the
        /// default precision.
        /// </summary>
        public CPoint3D ToAbsolute(CPoint3D ptLocation, CMargin margin)
        {
            return new CPoint3D(
                Math.Round(this.X - ptLocation.X - margin.Left, intDecimals, MidpointRounding.AwayFromZero),
                Math.Round(this.Y - ptLocation.Y - margin.Front, intDecimals, MidpointRounding.AwayFromZero),
                Math.Round(this.Z - ptLocation.Z - margin.Bottom, intDecimals, MidpointRounding.AwayFromZero));
        }

        public CPoint3D Transform(CPoint3D ptLocation)
        {
            return Transform(ptLocation, false);
        }

        /// <summary>
        /// Adds ptLocation to the raw fields, or subtracts it when blnTransformBack is true, so the
        /// two directions undo each other. Example: (1, 2, 3) with location (10, 0, 0) gives (11,
        /// 2, 3) forward and (-9, 2, 3) back.
        /// </summary>
        public CPoint3D Transform(CPoint3D ptLocation, bool blnTransformBack)
        {
            if(!blnTransformBack)
                return new CPoint3D(
                    Math.Round(dblX + ptLocation.X, intDecimals, MidpointRounding.AwayFromZero),
                    Math.Round(dblY + ptLocation.Y, intDecimals, MidpointRounding.AwayFromZero),
                    Math.Round(dblZ + ptLocation.Z, intDecimals, MidpointRounding.AwayFromZero));
            else
                return new CPoint3D(
                    Math.Round(dblX - ptLocation.X, intDecimals, MidpointRounding.AwayFromZero),
                    Math.Round(dblY - ptLocation.Y, intDecimals, MidpointRounding.AwayFromZero),
                    Math.Round(dblZ - ptLocation.Z, intDecimals, MidpointRounding.AwayFromZero));
        }


        /// <summary>
        /// Methode gibt die skalierten Koordinaten zurück.
        /// </summary>
        public PointF ToScaledPoint(enmCoordinatePlain coordinatePlain, double dblScaleFactor, Padding margin)
        {
            // Horizontal source is X for XY and XZ, and Y for YZ and any other value.
            double x;
            switch (coordinatePlain)
            {
                case enmCoordinatePlain.XY:
                    x = this.X;
                    break;
                case enmCoordinatePlain.XZ:
                    x = this.X;
                    break;
                case enmCoordinatePlain.YZ:
                    x = this.Y;
                    break;
                default:
                    x = this.Y;
                    break;
            }
            
            // Example: X = 12.5, dblScaleFactor = 2 and margin.Left = 10 give 35.
            x = Math.Round((x * dblScaleFactor) + margin.Left, this.intDecimals, System.MidpointRounding.AwayFromZero);

            // Vertical source is Y for XY and Z for every other plane.
            double y;
            switch (coordinatePlain)
            {
                case enmCoordinatePlain.XY:
                    y = this.Y;
                    break;
                case enmCoordinatePlain.XZ:
                    y = this.Z;
                    break;
                case enmCoordinatePlain.YZ:
                    y = this.Z;
                    break;
                default:
                    y = this.Z;
                    break;
            }
            
            y = Math.Round((y * dblScaleFactor) + margin.Top, this.intDecimals, System.MidpointRounding.AwayFromZero);
            
            return new PointF((float)x, (float)y);
        }


        public System.Drawing.PointF ToPointF()
        {
            return ToPointF(enmCoordinatePlain.XY);
        }

        /// <summary>
        /// Unlike ToScaledPoint, an unlisted plane falls back to (X, Y) here.
        /// </summary>
        public System.Drawing.PointF ToPointF(enmCoordinatePlain coordinatePlain)
        {
            switch (coordinatePlain)
            {
                case enmCoordinatePlain.XY:
                    return new PointF((float)this.X, (float)this.Y);

                case enmCoordinatePlain.XZ:
                    return new PointF((float)this.X, (float)this.Z);

                case enmCoordinatePlain.YZ:
                    return new PointF((float)this.Y, (float)this.Z);

                default:
                    return new PointF((float)this.X, (float)this.Y);
            }
        }

        /// <summary>
        /// Convert.ToInt32 rounds halves to even, unlike the away-from-zero rounding used
        /// elsewhere: 2.5 becomes 2 and 3.5 becomes 4. Values outside the Int32 range throw
        /// OverflowException, and Z is dropped.
        /// </summary>
        public System.Drawing.Point ToPoint()
        {
            return new System.Drawing.Point(Convert.ToInt32(this.X), Convert.ToInt32(this.Y));
        }



        /// <summary>
        /// Uses the raw fields, so no rounding to intDecimals is applied.
        /// </summary>
        public Point3D ToPoint3D()
        {
            return new Point3D(this.dblX, this.dblY, this.dblZ);
        }

        /// <summary>
        /// Negative digit counts are clamped to 0, but values above 15 still throw in Math.Round.
        /// The constructor stores the coordinates already rounded and keeps the new precision; Tag
        /// and subscribers are not copied.
        /// </summary>
        public CPoint3D Round(Int32 intDecimals)
        {
            if (intDecimals < 0)
                intDecimals = 0;

            return new CPoint3D(this.dblX, this.dblY, this.dblZ, intDecimals);
        }

        public Double Max()
        {
            return Math.Max(Math.Max(this.dblX, this.dblY), this.dblZ);
        }

        public Double Min()
        {
            return Math.Min(Math.Min(this.dblX, this.dblY), this.dblZ);
        }

        /// <summary>
        /// Tests the raw fields exactly: with intDecimals = 3 and dblX = 0.0001, X reads 0 but
        /// IsZero returns false.
        /// </summary>
        public Boolean IsZero()
        {
            return this.dblX == 0 && this.dblY == 0 && this.dblZ == 0;
        }

        public override string ToString()
        {
            // Formats the raw fields with the current culture, so the decimal separator may be a
            // comma.
            return "{X=" + dblX.ToString() + " Y=" + dblY.ToString() + " Z=" + dblZ.ToString() + "}";
        }

        #endregion

        #region IEquatable<CPoint3D> Members

        /// <summary>
        /// NaN selects the exact-comparison path of the overload.
        /// </summary>
        public virtual bool Equals(CPoint3D pt)
        {
            return Equals(pt, Double.NaN);
        }

        public virtual bool Equals(CPoint3D pt, Double dblVariance)
        {
            // Without a variance, comparison is exact between the rounded values of both points.
            // A null pt throws.
            if (Double.IsNaN(dblVariance))
                return this.X == pt.X && this.Y == pt.Y && this.Z == pt.Z;
            else
            {
                // Counts the decimals of dblVariance by formatting it with up to 15 fractional
                // digits and measuring the part after the separator. The current culture's
                // currency separator, a comma and a period are all accepted as separators.
                string seperator = System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator;
                string[] parts = dblVariance.ToString("0.###############").Split(new string[] { seperator, ",", "." }, StringSplitOptions.None);
                // Example: 0.05 splits into "0" and "05", giving 2 decimals; a whole number such
                // as 2 gives 0 decimals.
                int decimals = parts.Length > 1 ? parts[1].Length : 0;
                // Rounds each absolute difference (this point's raw field against pt's rounded
                // getter) to that many decimals; it must not exceed the variance. With variance
                // 0.05, a difference of 0.054 rounds to 0.05 and passes, while 0.055 rounds to
                // 0.06 and fails.
                return (Math.Round(Math.Abs(this.dblX - pt.X), decimals, MidpointRounding.AwayFromZero) <= dblVariance)
                    && (Math.Round(Math.Abs(this.dblY - pt.Y), decimals, MidpointRounding.AwayFromZero) <= dblVariance)
                    && (Math.Round(Math.Abs(this.dblZ - pt.Z), decimals, MidpointRounding.AwayFromZero) <= dblVariance);
            }
        }
        #endregion

        #region WriteXml

        public virtual void WriteXml(XmlWriter xw)
        {
            WriteXml(xw, "location");
        }

        /// <summary>
        /// Writes the raw coordinates as x, y and z attributes through XmlConvert, which does not
        /// depend on culture; intDecimals and Tag are not written.
        /// </summary>
        public virtual void WriteXml(XmlWriter xw, String strStartElementName)
        {
            xw.WriteStartElement(strStartElementName);
            xw.WriteAttributeString("x", System.Xml.XmlConvert.ToString(dblX));
            xw.WriteAttributeString("y", System.Xml.XmlConvert.ToString(dblY));
            xw.WriteAttributeString("z", System.Xml.XmlConvert.ToString(dblZ));
            xw.WriteEndElement();
        }


        #endregion

        #region System.ICloneable Members

        /// <summary>
        /// Shallow copy: the copy shares Tag and the PointChanged delegate, so handlers registered
        /// on the original also receive events raised by the copy.
        /// </summary>
        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

    }
}
