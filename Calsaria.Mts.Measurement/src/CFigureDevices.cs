/*
 * Holds the devices of a measurement figure as two lists, the full device list and a separate
 * current-device list, plus a reference to the owning figure that can be reassigned. The Devices
 * and CurrentDevices getters return the private lists themselves, so callers fill and edit them in
 * place.
 */
using System;
using System.Collections.Generic;

namespace Calsaria.Mts.Measurement
{
    [Serializable]
    public class CFigureDevices
    {
        private readonly List<CFigureDevice> lstFigureDevices = new List<CFigureDevice>();
        private readonly List<CFigureDevice> lstCurrentDevices = new List<CFigureDevice>();

        private readonly List<CFigureDevice> lstLastUsedDevices = new List<CFigureDevice>();

        private CFigure fig;
        


        public CFigure Figure
        {
            get { return fig; }
            set { fig = value; }
        }

        public List<CFigureDevice> Devices
        {
            get { return lstFigureDevices; }
        }

        public List<CFigureDevice> CurrentDevices
        {
            get { return lstCurrentDevices; }
        }



        public CFigureDevices()
        {
        }

        public CFigureDevices(CFigure fig)
        {
            this.fig = fig;
        }

        /// <summary>
        /// Copies only the Devices list into a new instance bound to the given figure, cloning each
        /// device. The copy's CurrentDevices list starts empty.
        /// </summary>
        public CFigureDevices Clone(CFigure fig)
        {
            var figureDevices = new CFigureDevices(fig);
            foreach (var device in lstFigureDevices)
            {
                figureDevices.Devices.Add((CFigureDevice) device.Clone());
            }
            return figureDevices;
        }

        public void Clear()
        {
            lstFigureDevices.Clear();
        }
    }
}
