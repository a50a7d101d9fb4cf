/*
 * Describes a rubber band between figures. It holds an optional source and destination figure, the
 * list of figures involved, start, end and offset points, the link action, and whether it is
 * drawn. It only stores these values. Each constructor fills a different subset, and the
 * properties set them independently, so setting SourceFigure or DestinationFigure later does not
 * update the Figures list.
 */
using System.Collections.Generic;


namespace Calsaria.Mts.Measurement {
   public class CRubberBand {

      #region Variablendeklaration

      CFigure                    figSourceFigure;
      CFigure                    figDestinationFigure;
      List<CFigure>              objFigures;
      enmRubberBandAction        figureLinkType;

      #endregion

      #region Properties

      public CFigure SourceFigure {
         get {
            return figSourceFigure;
         }
         set {
            figSourceFigure = value;
         }
      }
      
      public CFigure DestinationFigure {
            get {
            return figDestinationFigure;
         }
         set {
            figDestinationFigure = value;
         }
      }

      public List<CFigure> Figures {
         get {
            return objFigures;
         }
         set {
            objFigures = value;
         }
      }

      /// <summary>
      /// Each instance starts with its own origin points. The constructors that take points replace
      /// them with the caller's objects, which may be null.
      /// </summary>
      CPoint3D ptStartPoint = new CPoint3D(0, 0, 0);
      public CPoint3D StartPoint {
            get {
            return ptStartPoint;
         }
         set {
            ptStartPoint = value;
         }
      }

      CPoint3D ptEndPoint = new CPoint3D(0, 0, 0);
      public CPoint3D EndPoint {
            get {
            return ptEndPoint;
         }
         set {
            ptEndPoint = value;
         }
      }

      CPoint3D ptOffset = new CPoint3D(0, 0, 0);
      public CPoint3D Offset {
            get {
            return ptOffset;
         }
         set {
            ptOffset = value;
         }
      }

      public enmRubberBandAction FigureLinkType {
            get {
            return figureLinkType;
         }
         set {
            figureLinkType = value;
         }
      }

      /// <summary>
      /// Drawn by default; only the two-argument action constructor can turn this off at
      /// construction.
      /// </summary>
      bool blnDrawRubberBand = true;
      public bool DrawRubberBand {
            get {
            return blnDrawRubberBand;
         }
         set {
            blnDrawRubberBand = value;
         }
      }
      #endregion

      #region Konstruktoren

      /// <summary>
      /// Leaves both figures and the Figures list null.
      /// </summary>
      public CRubberBand(enmRubberBandAction figureLinkType) {
         this.figureLinkType = figureLinkType;
      }
      
      public CRubberBand(enmRubberBandAction figureLinkType, bool blnDrawRubberBand) {
         this.figureLinkType = figureLinkType;
         this.blnDrawRubberBand = blnDrawRubberBand;
      }
      public CRubberBand(CFigure figSourceFigure, CFigure figDestinationFigure, enmRubberBandAction figureLinkType) {
         this.figSourceFigure = figSourceFigure;
         this.figDestinationFigure = figDestinationFigure;
         this.figureLinkType  = figureLinkType;

         // The list holds only the non-null figures, source first, so it has one or two entries.
         // With both figures null, Figures stays null rather than empty.
         if (figSourceFigure != null || figDestinationFigure != null) {
            objFigures = new List<CFigure>();

            if (figSourceFigure != null)
               objFigures.Add(figSourceFigure);

            if (figDestinationFigure != null)
               objFigures.Add(figDestinationFigure);
         }
      }

      /// <summary>
      /// Same as the three-argument figure constructor, but also replaces the start and end points.
      /// </summary>
      public CRubberBand(CFigure figSourceFigure, CFigure figDestinationFigure, CPoint3D ptStartPoint, CPoint3D ptEndPoint, enmRubberBandAction figureLinkType) {
         this.figSourceFigure      = figSourceFigure;
         this.figDestinationFigure = figDestinationFigure;
         this.ptStartPoint         = ptStartPoint;
         this.ptEndPoint           = ptEndPoint;
         this.figureLinkType       = figureLinkType;

         if (figSourceFigure != null || figDestinationFigure != null) {
            objFigures = new List<CFigure>();

            if (figSourceFigure != null)
               objFigures.Add(figSourceFigure);

            if (figDestinationFigure != null)
               objFigures.Add(figDestinationFigure);
         }
      }

      /// <summary>
      /// Stores the caller's own list, so later changes to it show through Figures. SourceFigure
      /// and DestinationFigure stay null.
      /// </summary>
      public CRubberBand(List<CFigure> objFigures, CPoint3D ptStartPoint, CPoint3D ptEndPoint, enmRubberBandAction figureLinkType) {
         this.objFigures     = objFigures;
         this.ptStartPoint   = ptStartPoint;
         this.ptEndPoint     = ptEndPoint;
         this.figureLinkType = figureLinkType;
      }
      #endregion
   }
}
