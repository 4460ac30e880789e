/*
 * Holds one spectacle prescription as string values: sphere, cylinder, axis and add, pupillary
 * distances, segment and optical-center positions, prism amounts and directions, and thickness
 * code and value. Every property is a plain getter and setter over a private string field. Values
 * keep whatever sign, decimal or unit formatting the caller used, and no range is checked. Most
 * measurements come as a Left/Right pair, and the two eyes never share a field, so setting one
 * leaves the other null.
 */
using System;

namespace NORMETO.VSP
{

    /// <summary>
    /// [Serializable] lets runtime serializers that honor the attribute store the private fields
    /// below by name, such as _opticalHeight. Renaming one changes the serialized data even when
    /// the property keeps its name.
    /// </summary>
    [Serializable]
    public class PrescriptionInfo
    {

        /// <summary>
        /// Cylinder and axis are separate fields per eye; nothing here ties an axis value to a
        /// cylinder value.
        /// </summary>
        public string CylinderLeft
        {
            get { return this._cylinderLeft; }
            set { this._cylinderLeft = value; }
        }

        public string CylinderRight
        {
            get { return this._cylinderRight; }
            set { this._cylinderRight = value; }
        }

        public string AxisLeft
        {
            get { return this._axisLeft; }
            set { this._axisLeft = value; }
        }

        public string AxisRight
        {
            get { return this._axisRight; }
            set { this._axisRight = value; }
        }

        /// <summary>
        /// Add is stored per eye, like sphere and cylinder, each in its own field.
        /// </summary>
        public string AddLeft
        {
            get { return this._addLeft; }
            set { this._addLeft = value; }
        }

        public string AddRight
        {
            get { return this._addRight; }
            set { this._addRight = value; }
        }

        /// <summary>
        /// Sphere properties put the side first (RightSphere, LeftSphere), unlike the other pairs,
        /// but still map to their own fields.
        /// </summary>
        public string RightSphere
        {
            get { return this._rightSphere; }
            set { this._rightSphere = value; }
        }

        public string LeftSphere
        {
            get { return this._leftSphere; }
            set { this._leftSphere = value; }
        }

        /// <summary>
        /// PdType is stored alongside both the binocular and the monocular distance properties. All
        /// are set independently, and this class does not pick which set applies.
        /// </summary>
        public string PdType
        {
            get { return this._pdType; }
            set { this._pdType = value; }
        }

        /// <summary>
        /// Binocular distances have distant and near variants. The monocular ones split each of
        /// these into left and right, giving four.
        /// </summary>
        public string PDBinocularDistant
        {
            get { return this._pDBinocularDistant; }
            set { this._pDBinocularDistant = value; }
        }

        public string PDBinocularNear
        {
            get { return this._pDBinocularNear; }
            set { this._pDBinocularNear = value; }
        }

        public string PDMonocularDistantLeft
        {
            get { return this._pDMonocularDistantLeft; }
            set { this._pDMonocularDistantLeft = value; }
        }

        public string PDMonocularDistantRight
        {
            get { return this._pDMonocularDistantRight; }
            set { this._pDMonocularDistantRight = value; }
        }

        public string PDMonocularNearLeft
        {
            get { return this._pDMonocularNearLeft; }
            set { this._pDMonocularNearLeft = value; }
        }

        public string PDMonocularNearRight
        {
            get { return this._pDMonocularNearRight; }
            set { this._pDMonocularNearRight = value; }
        }

        /// <summary>
        /// Segment position comes per eye, while SegmentHeight below is a single value.
        /// </summary>
        public string SegmentRight
        {
            get { return this._segmentRight; }
            set { this._segmentRight = value; }
        }

        public string SegmentLeft
        {
            get { return this._segmentLeft; }
            set { this._segmentLeft = value; }
        }

        public string SegmentHeight
        {
            get { return this._segmentHeight; }
            set { this._segmentHeight = value; }
        }

        public string OpticalCenterRight
        {
            get { return this._opticalCenterRight; }
            set { this._opticalCenterRight = value; }
        }
        public string OpticalCenterLeft
        {
            get { return this._opticalCenterLeft; }
            set { this._opticalCenterLeft = value; }
        }

        /// <summary>
        /// OpticalCenterHeight reads and writes _opticalHeight, whose name differs from the
        /// property's; search for that field name when tracing it.
        /// </summary>
        public string OpticalCenterHeight
        {
            get { return this._opticalHeight; }
            set { this._opticalHeight = value; }
        }

        /// <summary>
        /// Prism amount and prism direction are separate strings for each eye and each axis, eight
        /// properties in all. An amount set without its direction stays as set, with the direction
        /// left null.
        /// </summary>
        public string HorizontalPrismRight
        {
            get { return this._horizontalPrismRight; }
            set { this._horizontalPrismRight = value; }
        }
        public string HorizontalPrismLeft
        {
            get { return this._horizontalPrismLeft; }
            set { this._horizontalPrismLeft = value; }
        }
        public string HorizontalPrismDirectionRight
        {
            get { return this._horizontalPrismDirectionRight; }
            set { this._horizontalPrismDirectionRight = value; }
        }
        public string HorizontalPrismDirectionLeft
        {
            get { return this._horizontalPrismDirectionLeft; }
            set { this._horizontalPrismDirectionLeft = value; }
        }
        public string VerticalPrismRight
        {
            get { return this._verticalPrismRight; }
            set { this._verticalPrismRight = value; }
        }
        public string VerticalPrismLeft
        {
            get { return this._verticalPrismLeft; }
            set { this._verticalPrismLeft = value; }
        }
        public string VerticalPrismDirectionRight
        {
            get { return this._verticalPrismDirectionRight; }
            set { this._verticalPrismDirectionRight = value; }
        }
        public string VerticalPrismDirectionLeft
        {
            get { return this._verticalPrismDirectionLeft; }
            set { this._verticalPrismDirectionLeft = value; }
        }

        /// <summary>
        /// Thickness is stored as a code and a value per eye, in four independent fields.
        /// </summary>
        public string ThicknessCodeRight
        {
            get { return this._thicknessCodeRight; }
            set { this._thicknessCodeRight = value; }
        }
        public string ThicknessCodeLeft
        {
            get { return this._thicknessCodeLeft; }
            set { this._thicknessCodeLeft = value; }
        }
        public string ThicknessValueRight
        {
            get { return this._thicknessValueRight; }
            set { this._thicknessValueRight = value; }
        }
        public string ThicknessValueLeft
        {
            get { return this._thicknessValueLeft; }
            set { this._thicknessValueLeft = value; }
        }

        /// <summary>
        /// All fields start as null until assigned.
        /// </summary>
        private string _cylinderLeft;
        private string _cylinderRight;
        private string _axisLeft;
        private string _axisRight;
        private string _addLeft;
        private string _addRight;
        private string _rightSphere;
        private string _leftSphere;
        private string _pdType;
        private string _pDBinocularDistant;
        private string _pDBinocularNear;
        private string _pDMonocularDistantLeft;
        private string _pDMonocularDistantRight;
        private string _pDMonocularNearLeft;
        private string _pDMonocularNearRight;
        private string _segmentRight;
        private string _segmentLeft;
        private string _segmentHeight;
        private string _opticalCenterRight;
        private string _opticalCenterLeft;
        private string _opticalHeight;
        private string _horizontalPrismRight;
        private string _horizontalPrismLeft;
        private string _horizontalPrismDirectionRight;
        private string _horizontalPrismDirectionLeft;
        private string _verticalPrismRight;
        private string _verticalPrismLeft;
        private string _verticalPrismDirectionRight;
        private string _verticalPrismDirectionLeft;
        private string _thicknessCodeRight;
        private string _thicknessCodeLeft;
        private string _thicknessValueRight;
        private string _thicknessValueLeft;
    }
}
