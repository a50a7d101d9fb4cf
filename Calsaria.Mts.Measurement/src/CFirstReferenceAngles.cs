/*
 * Holds seven independent double values that can be set through properties, or partly through the
 * constructors.
 */
using System;

namespace Calsaria.Mts.Measurement {
   public class CFirstReferenceAngles:ICloneable{

      #region Declarations
      double dblXZ;
      double dblXY;
      double dblYZ;
      double dblYX;
      double dblDZ;
      double dblZX;
      double dblZY;
      #endregion

      #region Properties
      public double XZ {
         get {
            return dblXZ;
         }
         set {
            dblXZ = value;
         }
      }

      public double XY{
         get{
            return dblXY;
         }
         set{
            dblXY = value;
         }
      }

      public double YZ {
         get {
            return dblYZ;
         }
         set {
            dblYZ = value;
         }
      }

      public double YX {
         get {
            return dblYX;
         }
         set {
            dblYX = value;
         }
      }

      public double ZX {
         get {
            return dblZX;
         }
         set {
            dblZX = value;
         }
      }

      public double ZY {
         get {
            return dblZY;
         }
         set {
            dblZY = value;
         }
      }
      public double DZ {
         get {
            return dblDZ;
         }
         set {
            dblDZ = value;
         }
      }

      #endregion
      #region Construktoren
      public CFirstReferenceAngles() { }

      /// <summary>
      /// Only XZ, YZ and DZ can be given here; XY, YX, ZX and ZY stay 0 until they are set through
      /// their properties.
      /// </summary>
      public CFirstReferenceAngles(double dblXZ, double dblYZ, double dblDZ){ 
         this.dblXZ = dblXZ;
         this.dblYZ = dblYZ;
         this.dblDZ = dblDZ;
      }

      /// <summary>
      /// DZ also stays 0 with this overload.
      /// </summary>
      public CFirstReferenceAngles(double dblXZ, double dblYZ) {
         this.dblXZ = dblXZ;
         this.dblYZ = dblYZ;
      }
      #endregion

     /// <summary>
     /// MemberwiseClone gives an independent copy because every field is a double. The copy is
     /// returned as Object and must be cast back.
     /// </summary>
     public Object Clone() {
           return this.MemberwiseClone();
     }
   }
}
