/*
 * Combines measurement figures into one complex figure, or the lines of two figures into one
 * generic figure. MergeFigures() reuses the first listed figure of type ComplexFigure as the
 * target. When the list has none, it builds a new complex figure from the list. It then takes
 * every other listed figure out of the measurement's top-level Figures and makes it a child of the
 * target. The target is kept in a field, so the three-argument AddConnectionMeasurement only has a
 * figure to attach to after MergeFigures() has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Calsaria.Mts.Measurement {
   public class CFigureMerger {

      #region Variablendeklaration

      CMeasurement objMeasurement;
      CFigComplexFigure figComplex;
      /// <summary>
      /// The figures to merge. The list constructor keeps the caller's own list, so the caller sees
      /// the removal that MergeFigures() makes.
      /// </summary>
      List<CFigure> lstFigures = new List<CFigure>();

      #endregion

      #region Konstruktoren

      public CFigureMerger(CMeasurement objMeasurement, CFigure figFirstFigure, CFigure figSecondFigure) {
         this.objMeasurement = objMeasurement;
         this.lstFigures = new List<CFigure> {figFirstFigure, figSecondFigure};
      }

      public CFigureMerger(CMeasurement objMeasurement, List<CFigure> lstFigures) {
         this.objMeasurement = objMeasurement;
         this.lstFigures = lstFigures;
      }

      /// <summary>
      /// Leaves the measurement null and the figure list empty.
      /// </summary>
      public CFigureMerger() {
      }
      #endregion

      #region Methoden

      public CFigure MergeFigures() {
         CTrace.TraceStartMethod(new object[] {lstFigures});

         try {
            //take the first figure that is already a complex figure out of the list
            figComplex = (CFigComplexFigure)lstFigures.FirstOrDefault(f => f.FigureType == enmFigureType.ComplexFigure);
            // The reused complex figure is taken out of the list so it is not made a child of
            // itself below. When there is no complex figure, Remove(null) finds nothing and the
            // list is unchanged.
            lstFigures.Remove(figComplex);
            
            //create a complex Figure if necessary
            figComplex = (figComplex == null) ? CreateComplexFigure() : AddToComplexFigure(figComplex);

            // Every figure still in the list ends up under the target and leaves the top-level
            // listing, including complex figures whose children were already moved.
            foreach (CFigure fig in lstFigures) {
               //remove the child-Figure from the figure listing
               objMeasurement.Figures.Remove(fig);
               fig.ParentFigure = figComplex;
            }
            objMeasurement.OnFigureAdded(figComplex);
            objMeasurement.FocusFigure(figComplex);

            return figComplex;
         } catch (Exception ex) {
            ErrorEventArguments err = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
            CTrace.TraceException(this, err);
            CException.ShowException(err);
            return null;
         } finally {
            CTrace.TraceEndMethod();
         }
      }

      /// <summary>
      /// Merges two figures type of CFigure into 1 Figure of type CFigure with the underlying
      /// lines of the figures.
      /// </summary>
      public CFigure MergeFigures(CFigure fig1, CFigure fig2) {
         CFigure merged = CFigure.Create(enmFigureType.GenericFigure, enmMeasurementDirection.Horizontal | enmMeasurementDirection.Vertical, objMeasurement);
         merged.CoordinatePlain = fig1.CoordinatePlain;
         merged.FigureName      = "FigFig";

         foreach (CLine line in fig1.Lines) {
            merged.Lines.Add(line);
            line.SetParentFigure(merged);
         }

         foreach (CLine line in fig2.Lines) {
            merged.Lines.Add(line);
            line.SetParentFigure(merged);
         }

         // A child figure takes its measurement from its parent figure; a top-level figure uses
         // its own.
         merged.ParentMeasurement = fig1.IsChildFigure?fig1.ParentFigure.ParentMeasurement : fig1.ParentMeasurement; 
         merged.CreateFigure();
         return merged;
      }

      /// <summary>
      /// Needs at least one figure in the list, because CoordinatePlain is copied from the first
      /// one. The name uses the figure count from before the add, so with three figures listed it
      /// becomes ComplexFigure 3.
      /// </summary>
      CFigComplexFigure CreateComplexFigure() {
         CFigComplexFigure figComplex = new CFigComplexFigure(objMeasurement, lstFigures);
         figComplex.CreateFigure();
         figComplex.CoordinatePlain = lstFigures[0].CoordinatePlain;
         figComplex.FigureName      = "ComplexFigure " + objMeasurement.Figures.Count.ToString();
         figComplex.Description     = "ComplexFigure";
         objMeasurement.Figures.Add(figComplex);
         return figComplex;
      }

      CFigComplexFigure AddToComplexFigure(CFigComplexFigure figComplex) {
         foreach (CFigure fig in lstFigures) {
            if(fig.FigureType == enmFigureType.ComplexFigure) {
               foreach (CFigure childFig in fig.ChildFigures) {
                  // The location is offset while ParentFigure still points to the old parent, so
                  // this step must come before the reassignment. If AddPoint adds coordinates, a
                  // child at (1,2,0) in a parent at (10,0,0) moves to (11,2,0).
                  childFig.ObjectLocation = childFig.ObjectLocation.AddPoint(childFig.ParentFigure.ObjectLocation);
                  figComplex.ChildFigures.Add(childFig);
                  childFig.ParentFigure = figComplex;
               }
            } else figComplex.ChildFigures.Add(fig);
            objMeasurement.Figures.Remove(fig);
         }

         figComplex.CreateFigure();
         figComplex.InitializeObject();
         return figComplex;
      }

      /// <summary>
      /// Uses the figure stored by MergeFigures(). Before any such call the field is null, and null
      /// is returned.
      /// </summary>
      public CConnectionMeasurement AddConnectionMeasurement(CPoint3DEx ptPoint1, CPoint3DEx ptPoint2) {
         return AddConnectionMeasurement(figComplex, ptPoint1, ptPoint2);
      }
      public CConnectionMeasurement AddConnectionMeasurement(CFigure figComplex, CPoint3DEx ptPoint1, CPoint3DEx ptPoint2) {
         if (figComplex == null)
            return null;

         CConnectionMeasurement objConnectionMeasurement = new CConnectionMeasurement (figComplex, ptPoint1, ptPoint2);
         figComplex.ConnectionMeasurements.Add(objConnectionMeasurement);
         return objConnectionMeasurement;
      }

      public void Dispose() {
      }
      #endregion
   }
}
