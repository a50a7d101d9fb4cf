/*
 * Groups three direction proposals (longitudinal, transversal and diagonal) with a diagonal end
 * point, a pp value and a free Tag. The step and margin properties are read-only shortcuts that
 * read through to whichever direction objects are stored at that moment, so a later setter call
 * changes their results at once.
 */
namespace Calsaria.Mts.Measurement
{
    using System.Windows.Media.Media3D;

    public class CProposal
    {
        double dblDiagonalEndPointX;
        double dblDiagonalEndPointY;
        double dblpp;

        /// <summary>
        /// The only constructor overwrites these three initial instances with its arguments.
        /// Passing null leaves the field null, and the shortcut properties below then throw
        /// NullReferenceException.
        /// </summary>
        CDirectionProposal objLongitudinal = new CDirectionProposal();
        CDirectionProposal objTransversal = new CDirectionProposal();
        CDirectionProposal objDiagonal = new CDirectionProposal();

        public CProposal(CDirectionProposal objLongitudinal, CDirectionProposal objTransversal, CDirectionProposal objDiagonal)
        {
            this.objLongitudinal = objLongitudinal;
            this.objTransversal = objTransversal;
            this.objDiagonal = objDiagonal;
        }

        public CDirectionProposal Longitudinal
        {
            get { return objLongitudinal; }
            set { objLongitudinal = value; }
        }

        public CDirectionProposal Transversal {
            get { return objTransversal; }
            set { objTransversal = value; }
        }
        
        public CDirectionProposal Diagonal {
            get { return objDiagonal; }
            set { objDiagonal = value; }
        }

        /// <summary>
        /// Stored apart from the Diagonal object; nothing here derives it from that object's steps
        /// or margin.
        /// </summary>
        public double DiagonalEndPointX{ 
            get { return dblDiagonalEndPointX; }
            set { dblDiagonalEndPointX = value; }
        }

        public double DiagonalEndPointY{ 
            get { return dblDiagonalEndPointY; }
            set { dblDiagonalEndPointY = value; }
        }

        public double pp {
            get { return dblpp; }
            set { dblpp = value; }
        }

        public object Tag { get; set; }

        /// <summary>
        /// Not cached: it reads objDiagonal on every call, so it follows the Diagonal setter.
        /// </summary>
        public double StepDistanceDiagonal
        {
            get { return objDiagonal.StepDistance; }
        }

        public double StepDistanceLongitudinal
        {
            get { return objLongitudinal.StepDistance; }
        }

        public double StepDistanceTransversal
        {
            get { return objTransversal.StepDistance; }
        }

        public short StepCountDiagonal
        {
            get { return objDiagonal.StepCount; }
        }

        public short StepCountLongitudinal 
        {
            get { return objLongitudinal.StepCount; }
        }

        public short StepCountTransversal 
        {
            get { return objTransversal.StepCount; }
        }

        /// <summary>
        /// Left margin comes from the longitudinal direction, while Front and Bottom below are
        /// taken from the transversal one.
        /// </summary>
        public double MarginLeft {
            get {return objLongitudinal.Margin.Left;}
        }

        public double MarginFront{
            get {return objTransversal.Margin.Front;}
        }

        public double MarginBottom{
            get {return objTransversal.Margin.Bottom;}
        }
    }
}
