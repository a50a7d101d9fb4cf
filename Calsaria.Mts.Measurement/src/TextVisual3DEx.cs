using System;
using System.Windows;
using System.Windows.Media;
using HelixToolkit.Wpf;

using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Creates a visual element that shows text in the 3D world, based on the helix toolkit TextVisual3D.
    /// Additionally holds a value, a point and format settings, and can be hidden and shown again
    /// while keeping the last used brushes.
    /// </summary>
    internal class TextVisual3DEx : TextVisual3D
    {
        /// <summary>
        /// Value, Point and FormatSettings are only stored here; nothing in this class draws or
        /// formats them.
        /// </summary>
        private Double dblValue = 0;
        private CPoint3D objPoint = null;
        private Boolean blnVisible = true;
        private UnitFormatSettings unitFormatSettings = new UnitFormatSettings(FormatMode.Real, 2);
        private SolidColorBrush bshLastUsedForgroundBrush = Brushes.Black;
        private SolidColorBrush bshLastUsedBackgroundBrush = Brushes.White;
        private SolidColorBrush bshLastUsedBorderBrush = Brushes.Black;

        /// <summary>
        /// The casts assume the base defaults are SolidColorBrush or null; any other brush type
        /// throws here.
        /// </summary>
        public TextVisual3DEx() : base()
        {
            // Save brushes to be able to include them after visible was set to false.
            // Otherwise, the old brushes will be lost.
            this.bshLastUsedForgroundBrush = (SolidColorBrush) this.Foreground;
            this.bshLastUsedBackgroundBrush = (SolidColorBrush) this.Background;
            this.bshLastUsedBorderBrush = (SolidColorBrush) this.BorderBrush;
        }

        public UnitFormatSettings FormatSettings
        {
            get { return this.unitFormatSettings; }
            set { this.unitFormatSettings = value; }
        }

        public Double Value
        {
            get { return this.dblValue; }
            set { this.dblValue = value; }
        }

        /// <summary>
        /// Hiding sets all three brushes to null, which OnPropertyChanged ignores, so the saved
        /// brushes survive and showing again restores them.
        /// </summary>
        public Boolean Visible
        {
            get { return this.blnVisible; }
            set
            {
                blnVisible = value;
                this.Foreground = blnVisible ? bshLastUsedForgroundBrush : null;
                this.Background = blnVisible ? bshLastUsedBackgroundBrush : null;
                this.BorderBrush = blnVisible ? bshLastUsedBorderBrush : null;
            }
        }

        public CPoint3D Point
        {
            get { return this.objPoint; }
            set { this.objPoint = value; }
        }

        /// <summary>
        /// Helper method to save the last used brushes in case someone sets visible to false. We need to keep the
        /// brushes so that we know how to display them again if visible was set.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Transparent and null are not recorded, so hiding never overwrites the brush to
            // restore. Any other non-solid brush makes this cast throw.
            if (e.Property.Name == "Foreground" && this.Foreground != Brushes.Transparent && this.Foreground != null)
                this.bshLastUsedForgroundBrush = (SolidColorBrush) this.Foreground;

            if (e.Property.Name == "Background" && this.Background != Brushes.Transparent && this.Background != null)
                this.bshLastUsedBackgroundBrush = (SolidColorBrush) this.Background;

            if (e.Property.Name == "BorderBrush" && this.BorderBrush != Brushes.Transparent && this.BorderBrush != null)
                this.bshLastUsedBorderBrush = (SolidColorBrush) this.BorderBrush;

            // The saved brushes are updated before the base handling, so they are current when the
            // base reacts to the change.
            base.OnPropertyChanged(e);
        }
    }
}
