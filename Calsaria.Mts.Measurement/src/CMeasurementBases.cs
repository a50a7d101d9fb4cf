using System;
using System.Collections.Generic;
using System.Data;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// The measurement bases a figure is measured with, one per direction (X, Y and diagonal).
    /// A direction without a base holds null.
    /// </summary>
    public class CMeasurementBases
    {
        public CMeasurementBase MeasurementBaseX { get; set; }
        public CMeasurementBase MeasurementBaseY { get; set; }
        public CMeasurementBase MeasurementBaseD { get; set; }

        public CMeasurementBases()
        {
        }

        /// <summary>
        /// Reads the bases from the id columns of a figure row; an empty or 0 id leaves the
        /// direction without a base.
        /// </summary>
        public CMeasurementBases(DataRow dr)
        {
            MeasurementBaseX = ReadBase(dr, "id_measurement_base_x");
            MeasurementBaseY = ReadBase(dr, "id_measurement_base_y");
            MeasurementBaseD = ReadBase(dr, "id_measurement_base_d");
        }

        private static CMeasurementBase ReadBase(DataRow dr, string strColumn)
        {
            if (!dr.Table.Columns.Contains(strColumn) || dr[strColumn] == DBNull.Value)
                return null;
            int intID = Convert.ToInt32(dr[strColumn]);
            return intID == 0 ? null : new CMeasurementBase(intID);
        }

        /// <summary>
        /// The bases that are set, in the order X, Y, diagonal
        /// </summary>
        public List<CMeasurementBase> GetMeasurementBasesList()
        {
            List<CMeasurementBase> lstBases = new List<CMeasurementBase>();
            if (MeasurementBaseX != null) lstBases.Add(MeasurementBaseX);
            if (MeasurementBaseY != null) lstBases.Add(MeasurementBaseY);
            if (MeasurementBaseD != null) lstBases.Add(MeasurementBaseD);
            return lstBases;
        }
    }
}
