/*
 * Builds a drop-down list of predefined report values for a UReportControl being edited in a
 * property grid, and returns the value the user picks. EditValue reads the report's text content
 * type and module type and collects matching enmReportPredefinedValue members from fixed lists. It
 * removes repeated members and shows their Description texts, sorted, in a ListView that the
 * editor service hosts. A click on a row closes the drop-down through the Click handler. EditValue
 * then matches the chosen text against the enum's Description attributes and returns the matching
 * member. The Resize handler uses the row index that EditValue stored in a field to scroll the
 * current value into view, and FindPredefinedResource supplies the text that is displayed, sorted
 * and matched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using Calsaria.Mts.Measurement;
using View = System.Windows.Forms.View;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// Drop-down editor that offers the predefined report values valid for the report's module and
    /// text content type. Entries are shown as their Description attribute texts sorted
    /// alphabetically, and the chosen text is mapped back to its enum member.
    /// </summary>
    public class CEnumDescriptionTypeEditor : CFigureTypeEditor
    {
        /// <summary>
        /// The editor service, the list and the selected index are kept in fields between EditValue
        /// and the event handlers. Each EditValue call overwrites them, so one editor instance
        /// serves one open drop-down at a time.
        /// </summary>
        private IWindowsFormsEditorService svc;
        /// <summary>
        /// Row to keep scrolled into view, with -1 meaning none. It is set before the drop-down
        /// opens so that the Resize handler can bring the current value into view.
        /// </summary>
        int SelectedIndex = -1;
        /// <summary>
        /// A new list is created in every EditValue call, and after that only the Resize handler
        /// reads this field. It is null before the first call. After a call it still refers to the
        /// last list shown, even though that drop-down has closed.
        /// </summary>
        ListView lstPredefinedValuesPerModule = null;

        /// <summary>
        /// The DropDown style makes the property grid show an arrow button that calls EditValue.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // The context is not consulted, so every property using this editor shows the arrow.
            // This holds even when EditValue later finds no report control and returns the value
            // unchanged.
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Returns the incoming value unchanged when there is no editor service, when the context
        /// instance is not a UReportControl, or when nothing is selected. The context is
        /// dereferenced without a null check.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context,
                   IServiceProvider provider, object value)
        {
            // The provider is used without a null check. The as cast leaves svc null when the
            // provider has no IWindowsFormsEditorService, and that null then stays in the field
            // that the Click handler reads.
            svc = provider.GetService(typeof(IWindowsFormsEditorService))
                     as IWindowsFormsEditorService;

            // For any instance that is not a UReportControl the cast gives null, the whole body
            // below is skipped, and the incoming value is returned as it is.
            UReportControl Report = context.Instance as UReportControl;

            // Both are needed: the editor service to host the list, and the report control to read
            // its module and text content type.
            if (svc != null && Report != null)
            {
                // Creating a fresh list on each call keeps items and handlers from earlier
                // drop-downs out of this one; only the field reference is reused.
                lstPredefinedValuesPerModule = new ListView();
                // A single click closes the drop-down, and the selected row is then taken as the
                // result.
                lstPredefinedValuesPerModule.Click += lstPredefinedValuesPerModule_Click;
                // The list is sized by the host after creation, so the current row is scrolled
                // into view on resize and not here.
                lstPredefinedValuesPerModule.Resize += new EventHandler(lstPredefinedValuesPerModule_Resize);
                // Fill keeps the list covering the host's whole area, even if that area differs
                // from the size requested below.
                lstPredefinedValuesPerModule.Dock = DockStyle.Fill;
                // Setting the size already raises Resize on a list that has no items yet, which is
                // one reason the Resize handler checks the item count before scrolling.
                lstPredefinedValuesPerModule.ClientSize = new System.Drawing.Size(300, 300);
                // Details view with one column and no header makes the list look like a plain
                // single-column list. The column text is never displayed.
                lstPredefinedValuesPerModule.HeaderStyle = ColumnHeaderStyle.None;
                // Only the Details view uses columns, so the width given to NewColumn takes effect
                // only because of this setting. In the List or icon views the column and its width
                // would be ignored.
                lstPredefinedValuesPerModule.View = View.Details;
                lstPredefinedValuesPerModule.ShowItemToolTips = true;
                // A single column carries every entry. The strings added as items later become
                // that column's cell text.
                ColumnHeader NewColumn = new ColumnHeader();

                // This matches the 300-pixel client width so that descriptions use the full row.
                NewColumn.Width = 300;
                NewColumn.Text = Translation.txt_predefined_value;
                // The name lets the column be found by key in the Columns collection; nothing in
                // this class looks it up that way.
                NewColumn.Name = "colPredefinedValue";
                // The column is added before any item, so in Details view every item has a column
                // to be drawn in.
                lstPredefinedValuesPerModule.Columns.Add(NewColumn);

                // Values are appended in the order of the blocks below. For one specific module
                // type no value is added twice. Repeats arise only under AllModules, which passes
                // every module test. This insertion order is also what First() reads later when
                // the current value is not found.
                List<enmReportPredefinedValue> EnumPredefinedValues = new List<enmReportPredefinedValue>();
                // AllModules matches every module test below, so it collects the union of all
                // module-specific entries.
                enmModuleType SelectedModuleType = Report.ModuleType;

                //Result Text
                if ((Report.TextContentType == enmReportTextContentType.Result) || (Report.TextContentType == enmReportTextContentType.PredefinedTexts))
                {
                    // These 13 values are added for Result and PredefinedTexts under any module
                    // type, so a module type that matches none of the tests below still gets them.
                    // For example, Module8 with Result gets these 13 plus its own 4, giving 17
                    // rows.
                    EnumPredefinedValues.Add(enmReportPredefinedValue.AlignmentHelpCorrection);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.AlignmentHelpFirstStepAbsolute);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.AlignmentHelpFirstStepEndpoints);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.AlignmentHelpFirstStepIso1101);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.AlignmentHelpFirstStepLinearRegression);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.AlignmentHelpLastStepAbsolute);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.AlignmentHelpLastStepEndpoints);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.AlignmentHelpLastStepIso1101);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.AlignmentHelpLastStepLinearRegression);
                    // Only the X and Y standard deviations of the measurement and reference
                    // devices are common. The Z, Yaw, Diagonal and F1/F2 variants are added only
                    // by specific module blocks.
                    EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationMeasurementDeviceX);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationMeasurementDeviceY);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationReferenceDeviceX);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationReferenceDeviceY);

                    //Result text only for specific modules
                    if ((SelectedModuleType == enmModuleType.Module1) || (SelectedModuleType == enmModuleType.AllModules))
                    {
                        // Module1 adds 8 values. Straightness_L1, Straightness_L2, StraightnessX
                        // and Parallelism_L2_L1 are also added by other module blocks, so they
                        // collide only under AllModules.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StraightnessX);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Parallelism_L2_L1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Parallelism_L3_L1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Parallelism_L4_L1);
                    }

                    //Result text only for specific modules
                    if ((SelectedModuleType == enmModuleType.Module2) || (SelectedModuleType == enmModuleType.AllModules))
                    {
                        // Module2 adds 20 values: 15 straightness, flatness and parallelism
                        // entries, then 5 standard deviation entries.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StraightnessX);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StraightnessY);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_P1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_P2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_P3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_P4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_F1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_F2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_FSupport);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Parallelism_P2_P1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Parallelism_P3_P1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Parallelism_P4_P1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Parallelism_F1_FSupport);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Parallelism_F2_F1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Parallelism_F2_FSupport);

                        // StandardDeviationMeasurementDeviceYaw is also added by Module7 and
                        // Module8. The four F1/F2 standard deviations come from this block only.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationMeasurementDeviceYaw);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationMeasurementDeviceX_F1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationMeasurementDeviceX_F2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationReferenceDeviceX_F1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationReferenceDeviceX_F2);
                    }

                    //Result text only for specific modules
                    if ((SelectedModuleType == enmModuleType.Module3) || (SelectedModuleType == enmModuleType.AllModules))
                    {
                        // Module3 adds 26 values. Straightness_L1, Straightness_L2, StraightnessX
                        // and Parallelism_L2_L1 also appear in Module1, and Flatness_F1 and
                        // Flatness_F2 also appear in Module2.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.InstrumentAngularError);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.InstrumentParallelismError);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationAngularError);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationParallelism);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StraightnessX);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StraightnessZ);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Squareness);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_F1_Support);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_F2_Support);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_F1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_F2);
                        // The six Deviation entries are added by Module3 only.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Deviation_L1_L2_ISO1101);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Deviation_L1_L2_Endpoints);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Deviation_L1_L2_Linear_Regression);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Deviation_L2_L1_ISO1101);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Deviation_L2_L1_Endpoints);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Deviation_L2_L1_Linear_Regression);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Parallelism_L2_L1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationMeasurementDeviceZ);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationReferenceDeviceZ);
                        // The four three-part Straightness entries are added by Module3 only.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L1_L1_L2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L1_L2_L1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L2_L1_L2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L2_L2_L1);
                    }

                    //Result text only for specific modules
                    if ((SelectedModuleType == enmModuleType.Module4) || (SelectedModuleType == enmModuleType.AllModules))
                    {
                        // Module4 adds 14 values. Module6 also adds Flatness, SweepHeight and
                        // SweepInterval. ClosingError, CorrectionIndex and Flatness_Quality recur
                        // in Module10, and Flatness_Quality in Module9 as well.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.CorrectionIndex);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ClosingError);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ClosingErrorX);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ClosingErrorY);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StraightnessX);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StraightnessY);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StraightnessDiagonal);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_Quality);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_Norm);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationMeasurementDeviceDiagonal);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationReferenceDeviceDiagonal);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.SweepHeight);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.SweepInterval);
                    }

                    //Result text only for specific modules
                    if ((SelectedModuleType == enmModuleType.Module5) || (SelectedModuleType == enmModuleType.AllModules))
                    {
                        // Module5 adds 36 values: 6 flatness and vertical deflection entries,
                        // HeightDifference with its 14 variants named by two F indexes, and the 15
                        // matching standard deviations.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_C1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_C2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.VerticalDeflectionX_C1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.VerticalDeflectionX_C2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.VerticalDeflectionY_C1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.VerticalDeflectionY_C2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifference);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF1toF3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF2toF3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF1toF4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF2toF4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF3toF4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF1toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF2toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF3toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF4toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF1toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF2toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF3toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF4toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF5toF6);

                        // The 15 standard deviation entries mirror the 15 height difference
                        // entries above one for one. Module9 and Module10 list the same 30 entries
                        // in the same order.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifference);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF3toF4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF3toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF4toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF3toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF4toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF5toF6);
                    }

                    //Result text only for specific modules
                    if ((SelectedModuleType == enmModuleType.Module6) || (SelectedModuleType == enmModuleType.AllModules))
                    {
                        // Module6 adds 10 values. Every one of them except StraightnessYaw is also
                        // added by some other module block.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Parallelism_L2_L1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StraightnessX);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StraightnessY);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StraightnessYaw);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StraightnessZ);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.SweepHeight);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.SweepInterval);
                    }

                    //Result text only for specific modules
                    if ((SelectedModuleType == enmModuleType.Module7) || (SelectedModuleType == enmModuleType.AllModules))
                    {
                        // Module7 adds 7 values. Only StandardDeviationMeasurementDeviceYaw is
                        // shared with other modules, namely Module2 and Module8.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.VerticalDeflectionX);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.VerticalDeflectionY);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ResultingVerticalDeflection);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.InclinationX);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.InclinationY);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ResultingInclination);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationMeasurementDeviceYaw);
                    }

                    //Result text only for specific modules
                    if ((SelectedModuleType == enmModuleType.Module8) || (SelectedModuleType == enmModuleType.AllModules))
                    {
                        // Module8 adds the smallest result set, 4 values. With PredefinedTexts it
                        // also receives the 51 common user-defined values and
                        // MeasurementDeviceYaw, which gives 13 + 4 + 51 + 1 = 69 rows, since none
                        // of these repeat.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Pitch);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Roll);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Yaw);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationMeasurementDeviceYaw);
                    }

                    //Result text only for specific modules
                    if ((SelectedModuleType == enmModuleType.Module9) || (SelectedModuleType == enmModuleType.AllModules))
                    {
                        // Module9 adds 64 values: 6 closing errors, 6 correction indexes, 15
                        // Coplanarity entries, 6 flatness entries, Flatness_Quality, and the same
                        // 30 height difference entries as Module5.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ClosingError_G1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ClosingError_G2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ClosingError_G3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ClosingError_G4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ClosingError_G5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ClosingError_G6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.CorrectionIndex_G1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.CorrectionIndex_G2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.CorrectionIndex_G3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.CorrectionIndex_G4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.CorrectionIndex_G5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.CorrectionIndex_G6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_G1_G2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_G1_G3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_G1_G4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_G1_G5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_G1_G6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_G2_G3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_G2_G4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_G2_G5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_G2_G6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_G3_G4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_G3_G5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_G3_G6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_G4_G5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_G4_G6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_G5_G6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_G1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_G2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_G3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_G4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_G5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_G6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_Quality);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifference);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF1toF3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF2toF3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF1toF4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF2toF4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF3toF4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF1toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF2toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF3toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF4toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF1toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF2toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF3toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF4toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF5toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifference);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF3toF4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF3toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF4toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF3toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF4toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF5toF6);
                    }

                    //Result text only for specific modules
                    if ((SelectedModuleType == enmModuleType.Module10) || (SelectedModuleType == enmModuleType.AllModules))
                    {
                        // Module10 adds 77 values, the largest block. Apart from Straightness_L5
                        // to L10, Coplanarity_1 to 10 and the C1/C2 closing error and correction
                        // index entries, every value here also occurs in another module block.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L7);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L8);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L9);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Straightness_L10);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.CorrectionIndex_G1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.CorrectionIndex_G2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.CorrectionIndex_G3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.CorrectionIndex_G4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.CorrectionIndex_G5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.CorrectionIndex_G6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ClosingError_G1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ClosingError_G2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ClosingError_G3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ClosingError_G4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ClosingError_G5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ClosingError_G6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_G1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_G2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_G3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_G4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_G5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_G6);
                        // Coplanarity_1 to Coplanarity_10 are different members from Module9's
                        // Coplanarity entries, so AllModules lists both sets.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_7);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_8);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_9);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Coplanarity_10);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_Quality);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ClosingError);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.CorrectionIndex);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_C1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Flatness_C2);
                        // ClosingError_C1, ClosingError_C2, CorrectionIndex_C1 and
                        // CorrectionIndex_C2 are added by no other block.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ClosingError_C1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ClosingError_C2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.CorrectionIndex_C1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.CorrectionIndex_C2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifference);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF1toF3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF2toF3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF1toF4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF2toF4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF3toF4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF1toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF2toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF3toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF4toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF1toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF2toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF3toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF4toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.HeightDifferenceF5toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifference);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF3);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF3toF4);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF3toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF4toF5);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF1toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF2toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF3toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF4toF6);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StandardDeviationHeightDifferenceF5toF6);
                    }
                }

                // This block is independent of the result block above, so PredefinedTexts collects
                // from both.
                if ((Report.TextContentType == enmReportTextContentType.UserDefinedValuesTexts) || (Report.TextContentType == enmReportTextContentType.PredefinedTexts))
                {
                    // These 51 values are added for UserDefinedValuesTexts and PredefinedTexts
                    // under any module type. Module1 has no block of its own in this section, so
                    // Module1 with UserDefinedValuesTexts lists exactly these 51.
                    EnumPredefinedValues.Add(enmReportPredefinedValue.A1);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.A2);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.A3);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.A4); 
                    EnumPredefinedValues.Add(enmReportPredefinedValue.A5); 
                    EnumPredefinedValues.Add(enmReportPredefinedValue.A6); 
                    EnumPredefinedValues.Add(enmReportPredefinedValue.A7); 
                    EnumPredefinedValues.Add(enmReportPredefinedValue.A8); 
                    EnumPredefinedValues.Add(enmReportPredefinedValue.A9);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.AssessmentMethod);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.CertificateNumber);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.Company);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.Condition);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.CostCentre);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.Customer);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.DateTimeBegin);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.DateTimeEnd);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.Description);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.Dimension);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.FigureName);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.InstallationSite);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.MachineType);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.Material);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.MeasurementEngineerName);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.MeasurementName);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.MeasurementDirection);
                    // The X and Y measurement and reference devices are common. The Z, Yaw,
                    // Diagonal and F1/F2 device entries come only from the module blocks below.
                    EnumPredefinedValues.Add(enmReportPredefinedValue.MeasurementDeviceX);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.MeasurementDeviceY);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.OrderNumber);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.ReferenceDeviceX);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.ReferenceDeviceY);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.SerialNumber);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.ScatterLimit);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.SoftwareVersion);
                    // Step count, distance and length for X and Y are common. The Z, Diagonal, REF
                    // and C1/C2 step variants are added only by module blocks.
                    EnumPredefinedValues.Add(enmReportPredefinedValue.StepCountX);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.StepCountY);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.StepDistanceX);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.StepDistanceY);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.StepLengthX);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.StepLengthY);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.StateMeasurementDevice);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.UsedEquipmentList);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.Unknown);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.WayOfMeasurement);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.SoftwareVersionCurrentMeasurement);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.TemperatureBottomBegin);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.TemperatureBottomEnd);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.TemperatureTopBegin);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.TemperatureTopEnd);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.HumidityBegin);
                    EnumPredefinedValues.Add(enmReportPredefinedValue.HumidityEnd);

                    //User defined texts only for specific modules
                    if ((SelectedModuleType == enmModuleType.Module2) || (SelectedModuleType == enmModuleType.AllModules))
                    {
                        // Module2 adds 13 values. ObjectLength, ObjectWidth and ObjectHeight are
                        // also added by Module3 and Module4. StepDensityX and StepDensityY are
                        // also added by Module4, Module9 and Module10.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.MeasurementDeviceYaw);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ObjectLength);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ObjectWidth);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ObjectHeight);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.CenteredDistanceSupport);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepCountXREF);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepCountYREF);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepDensityX);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepDensityY);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepDistanceXREF);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepDistanceYREF);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepLengthXREF);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepLengthYREF);
                    }

                    //User defined texts only for specific modules
                    if ((SelectedModuleType == enmModuleType.Module3) || (SelectedModuleType == enmModuleType.AllModules))
                    {
                        // Module3 adds 16 values. MeasurementDeviceZ and ReferenceDeviceZ recur in
                        // Module6, and MeasurementDeviceZ recurs again in Module7.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.MeasurementDeviceZ);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ReferenceDeviceZ);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.MeasurementDeviceX_F1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.MeasurementDeviceX_F2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ReferenceDeviceX_F1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ReferenceDeviceX_F2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ObjectLength);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ObjectWidth);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ObjectHeight);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepCountZ);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepDistanceZ);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepLengthZ);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepCountXREF);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepDistanceXREF);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepCountZREF);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepDistanceZREF);
                    }

                    //User defined texts only for specific modules
                    if ((SelectedModuleType == enmModuleType.Module4) || (SelectedModuleType == enmModuleType.AllModules))
                    {
                        // Module4 adds 10 values. Module9 also adds StepCountDiagonal,
                        // StepDistanceDiagonal and StepLengthDiagonal, and Module10 adds the last
                        // two as well.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.MeasurementDeviceDiagonal);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ReferenceDeviceDiagonal);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ObjectLength);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ObjectWidth);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ObjectHeight);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepCountDiagonal);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepDistanceDiagonal);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepLengthDiagonal);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepDensityX);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepDensityY);
                    }

                    //User defined texts only for specific modules
                    if ((SelectedModuleType == enmModuleType.Module5) || (SelectedModuleType == enmModuleType.AllModules))
                    {
                        // Module5 adds 6 values. Diameter_C1 and Diameter_C2 are shared with
                        // Module7, and the C1/C2 step count and step length entries are shared
                        // with Module10.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Diameter_C1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Diameter_C2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepCount_C1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepCount_C2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepLength_C1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepLength_C2);
                    }

                    //User defined texts only for specific modules
                    if ((SelectedModuleType == enmModuleType.Module6) || (SelectedModuleType == enmModuleType.AllModules))
                    {
                        // Module6 adds 3 values. Module3 or Module2 already adds each of them
                        // earlier, so under AllModules this block contributes no new row.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.MeasurementDeviceZ);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.ReferenceDeviceZ);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.MeasurementDeviceYaw);
                    }

                    //User defined texts only for specific modules
                    if ((SelectedModuleType == enmModuleType.Module7) || (SelectedModuleType == enmModuleType.AllModules))
                    {
                        // Module7 adds 3 values, all shared: MeasurementDeviceZ with Module3 and
                        // Module6, and the two diameters with Module5.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.MeasurementDeviceZ);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Diameter_C1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.Diameter_C2);
                    }

                    //User defined texts only for specific modules
                    if ((SelectedModuleType == enmModuleType.Module8) || (SelectedModuleType == enmModuleType.AllModules))
                    {
                        // Module8 adds only MeasurementDeviceYaw, which Module2 and Module6 also
                        // add.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.MeasurementDeviceYaw);
                    }

                    //User defined texts only for specific modules
                    if ((SelectedModuleType == enmModuleType.Module9) || (SelectedModuleType == enmModuleType.AllModules))
                    {
                        // Module9 adds 5 values, and Module4 adds every one of them too.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepCountDiagonal);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepDensityX);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepDensityY);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepDistanceDiagonal);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepLengthDiagonal);
                    }

                    //User defined texts only for specific modules
                    if ((SelectedModuleType == enmModuleType.Module10) || (SelectedModuleType == enmModuleType.AllModules))
                    {
                        // Module10 adds 8 values, each of which Module4 or Module5 also adds, so
                        // under AllModules this block adds no new row either.
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepCount_C1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepCount_C2);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepDensityX);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepDensityY);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepDistanceDiagonal);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepLengthDiagonal);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepLength_C1);
                        EnumPredefinedValues.Add(enmReportPredefinedValue.StepLength_C2);
                    }
        }

                // The module blocks overlap. For example, StraightnessX is added for Module1,
                // Module2, Module3, Module4 and Module6, so with AllModules it would be added five
                // times. Distinct keeps the first occurrence of each value so every entry is
                // listed once. It does not merge different values that share a description, and
                // those still appear as duplicate rows.
                EnumPredefinedValues = EnumPredefinedValues.Distinct().ToList<enmReportPredefinedValue>();

                // This list starts out parallel to EnumPredefinedValues, with one description per
                // distinct value in the same order, until the sort breaks that pairing.
                List<string> PredefinedTexts = new List<string>();

                // Each value needs one reflection lookup through FindPredefinedResource. For
                // Module10 with PredefinedTexts that is 13 + 77 + 51 + 8 = 149 lookups, because
                // none of those values repeat.
                foreach(enmReportPredefinedValue PredefinedValue in EnumPredefinedValues)
                {
                    // A value without a Description attribute becomes an empty string, which sorts
                    // to the top of the list.
                    PredefinedTexts.Add(FindPredefinedResource(PredefinedValue));
                }

                // Only the description strings are sorted; the enum values are not carried along.
                // That is why the chosen row is mapped back by text further down, and not by
                // position in EnumPredefinedValues.
                PredefinedTexts = PredefinedTexts.OrderBy<string, string>(p => p).ToList<string>();

                // OrderBy with no comparer uses the default string comparer, which follows the
                // current culture. It is also a stable sort, so entries with equal text keep their
                // earlier relative order, and the row order can change with the culture setting.
                foreach (string ItemText in PredefinedTexts)
                {
                    // Adding a string creates an item whose text is that string, so row i shows
                    // PredefinedTexts[i]. Both the preselection and the mapping back after the
                    // click depend on this.
                    lstPredefinedValuesPerModule.Items.Add(ItemText);
                }

                //If the current value exist in the list of predefined result texts we select this value
                //Maybe in the old implementation, the current value is not in the list then we select the first one
                SelectedIndex = PredefinedTexts.IndexOf(FindPredefinedResource(Report.TextPredefinedValue));

                // The list index equals the PredefinedTexts index, because items were added in the
                // same sorted order.
                if (SelectedIndex != -1)
                {
                    // IndexOf returns the first row whose text equals the current value's
                    // description. When two members share a description, that first row is
                    // highlighted, whichever of the two the report actually holds.
                    lstPredefinedValuesPerModule.Items[SelectedIndex].Selected = true;
                    // Focusing the list makes the selected row show as highlighted when it opens.
                    lstPredefinedValuesPerModule.Select();
                }
                else
                {
                    // This assumes the list holds at least one entry. With a TextContentType other
                    // than Result, UserDefinedValuesTexts or PredefinedTexts, nothing is collected
                    // and indexing item 0 throws.
                    lstPredefinedValuesPerModule.Items[0].Selected = true;
                    lstPredefinedValuesPerModule.Select();
                    // This writes the first collected value back to the report before the
                    // drop-down opens, so it changes even if the user cancels. After sorting,
                    // EnumPredefinedValues.First() is the first value in insertion order, not the
                    // value of the top row selected on the line above. The two can differ.
                    Report.TextPredefinedValue = EnumPredefinedValues.First();
                }

                // This blocks until the drop-down closes, whether by a click on an item (see the
                // Click handler) or by the editor service dismissing it. The selection is read
                // only after this returns.
                svc.DropDownControl(lstPredefinedValuesPerModule);

                // With no row selected the incoming value is returned as it is. Any write made
                // earlier to Report.TextPredefinedValue still stands.
                if (lstPredefinedValuesPerModule.SelectedIndices.Count > 0)
                {
                    // Only the first selected index is used. With the default MultiSelect a
                    // ListView can hold several, for example after Ctrl-click or Shift-click.
                    SelectedIndex = lstPredefinedValuesPerModule.SelectedIndices[0];
                    // Every member of the enum is searched, not only the collected ones. So the
                    // result is whichever member first has a description equal to the row text.
                    Type t = typeof(enmReportPredefinedValue);

                    // Type.GetFields with no flags returns public fields only. For an enum these
                    // are the public static members, which skips the instance field value__ that
                    // stores the underlying number.
                    foreach (FieldInfo field in t.GetFields())
                    {
                        // The extension method returns null for a field that has no
                        // DescriptionAttribute, and the test below skips such fields.
                        DescriptionAttribute attribute = (DescriptionAttribute)field.GetCustomAttribute(typeof(DescriptionAttribute));

                        if (attribute != null)
                        {
                            // Entries map back to enum members by description text alone. If two
                            // members share a description, the first field in declaration order
                            // wins. Members with no description were listed under an empty string
                            // and never match here, so picking one leaves value unchanged.
                            if (attribute.Description == PredefinedTexts[SelectedIndex])
                            {
                                // The default is the enum value with underlying number 0, and the
                                // parse below replaces it.
                                enmReportPredefinedValue newValue = default(enmReportPredefinedValue);
                                // The parse result is ignored. This works because field.Name comes
                                // from the enum's own fields, so parsing it always succeeds. The
                                // boxed enum becomes the new property value.
                                Enum.TryParse(field.Name, out newValue);
                                // value is reassigned only on a match. A row whose text matches no
                                // description therefore leaves the incoming value in place.
                                value = newValue;
                                // Stopping at the first match decides which member wins when
                                // several share the text; without the break the last match would
                                // win instead.
                                break;
                            }
                        }
                    }
                }
            }

            // The caller receives either the incoming object unchanged or the newly matched
            // member.
            return value;
        }

        /// <summary>
        /// Runs whenever a list created in EditValue changes size, including while the host lays
        /// out the drop-down during DropDownControl. It reads the SelectedIndex field that
        /// EditValue stored for that list.
        /// </summary>
        private void lstPredefinedValuesPerModule_Resize(object sender, EventArgs e)
        {
            // Indexes are checked against the current item count so that EnsureVisible cannot be
            // called out of range.
            if (SelectedIndex != -1)
            {
                // Resize is attached before ClientSize is set, so the handler can run on a list
                // with no items while SelectedIndex still holds the previous call's row. The count
                // test skips that case.
                if ((lstPredefinedValuesPerModule.Items.Count > 0) && (SelectedIndex < lstPredefinedValuesPerModule.Items.Count))
                {
                    // EnsureVisible scrolls the list only as far as needed to bring the row into
                    // the visible area.
                    lstPredefinedValuesPerModule.EnsureVisible(SelectedIndex);
                }
            }
        }

        /// <summary>
        /// Returns the Description attribute text of an enum member, or an empty string when it has
        /// none. The same text is displayed, sorted and later compared to map the selection back.
        /// </summary>
        private string FindPredefinedResource(enmReportPredefinedValue predefinedValue)
        {
            // GetField on ToString() expects a named member. A numeric value that is not defined
            // in the enum gives a null fi and throws on the next line.
            FieldInfo fi = predefinedValue.GetType().GetField(predefinedValue.ToString());
            // Inherited attributes are not searched. The returned array is created with the
            // requested attribute type as its element type, which is what makes the cast to
            // DescriptionAttribute[] valid.
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            // Only the first attribute is read. With none, the value is shown as a blank row, and
            // EditValue can never map that row back, because it skips fields without an attribute.
            string Description = (attributes.Length > 0) ? attributes[0].Description : String.Empty;

            // EditValue uses this same string three ways: as the row text, as the sort key, and to
            // find the row of the report's current value.
            return Description;
        }

        /// <summary>
        /// The handler does not read or change the selection itself. Which row counts is decided
        /// entirely by the ListView state that EditValue reads afterwards.
        /// </summary>
        private void lstPredefinedValuesPerModule_Click(object sender, EventArgs e)
        {
            // svc is the shared field, and a later EditValue call may have set it to null, so it
            // is checked before use.
            if (svc != null)
            {
                // Closing the drop-down returns control to EditValue, which then reads the
                // selection.
                svc.CloseDropDown();
            }
        }
    }
}
