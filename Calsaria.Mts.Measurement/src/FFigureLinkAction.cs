/*
 * Small dialog of stacked buttons in which the user picks what to do with a figure link: merge its
 * figures, add an assessment, add a measurement link, or cancel. SelectFigureLinkAction builds the
 * dialog for a link, shows it modally, reads the choice and disposes it. Merge and link are
 * offered only when the link holds more than one figure, and SetFormSize fits the form height to
 * the buttons that remain. Each button stores its action in figureLinkType and closes the form.
 */
using System.Windows.Forms;
using Calsaria.Mts.Controls;

namespace Calsaria.Mts.Measurement
{
    public partial class FFigureLinkAction : FormMts
    {
        /// <summary>
        /// Keeps the enum's default value until a button is clicked.
        /// </summary>
        enmRubberBandAction figureLinkType;
        public enmRubberBandAction FigureLinkType
        {
            get { return figureLinkType; }
        }

        //für Visual Studio Designer
        public FFigureLinkAction()
        { InitializeComponent(); }

        public FFigureLinkAction(CRubberBand objFigureLink)
        {
            InitializeComponent();
            this.objFigureLink = objFigureLink;

            //Figures zusammenfassen ist nur bei mehreren Figures verfügbar:
            cmdMergeFigures.Visible = cmdAddLinkMeasurement.Visible = (objFigureLink.Figures.Count > 1);
            // Must come after objFigureLink is set so that hidden buttons are left out of the
            // height.
            SetFormSize();
        }

        public override void Translate()
        {
            cmdCancel.Text = Translation.txt_cancel;
        }

        void SetFormSize() //Größe des Forms wird von seinem Inhalt(Buttons) bestimmt
        {
            int iHeightButtons = 0;
            foreach (Control ctl in Controls)
            {
                if (ctl.GetType() == typeof(Button))
                {
                    Button cmd = (Button)ctl;
                    // Only controls whose type is exactly Button are counted, and the two
                    // multi-figure buttons count only when there are at least two figures. With
                    // four 49-pixel buttons the sum is 196, and with a single figure it is 98.
                    if ((cmd != cmdMergeFigures && cmd != cmdAddLinkMeasurement) || objFigureLink.Figures.Count > 1)
                        iHeightButtons = iHeightButtons + cmd.Height;
                }
            }
            Height = iHeightButtons;

        }

        private CRubberBand objFigureLink;

        public static enmRubberBandAction SelectFigureLinkAction(Control ctlParentControl, CRubberBand objFigureLink)
        {
            FFigureLinkAction frmFigureLinkAction = new FFigureLinkAction(objFigureLink);
            frmFigureLinkAction.ShowDialog(ctlParentControl);
            // Read after ShowDialog returns and before Dispose. If the form closes without a
            // button click, the default value is returned.
            enmRubberBandAction RubberBandActionLink = frmFigureLinkAction.FigureLinkType;
            frmFigureLinkAction.Close();
            frmFigureLinkAction.Dispose();

            return RubberBandActionLink;
        }

        private void FFigureLinkAction_Load(object sender, System.EventArgs e)
        {
        }

        private void cmdMergeFigures_Click(object sender, System.EventArgs e)
        {
            figureLinkType = enmRubberBandAction.MergeFigures;
            Close();
        }

        private void cmdAddAssessment_Click(object sender, System.EventArgs e)
        {
            figureLinkType = enmRubberBandAction.Assessment;
            Close();
        }

        private void cmdAddLinkMeasurement_Click(object sender, System.EventArgs e)
        {
            figureLinkType = enmRubberBandAction.MeasurementLink;
            Close();
        }

        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            figureLinkType = enmRubberBandAction.None;
            Close();
        }


    }
}
