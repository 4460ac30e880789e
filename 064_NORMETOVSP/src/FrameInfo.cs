/*
 * Holds the frame and lab-instruction details of an order as plain strings, with one private
 * backing field per property and no logic of its own. Costs and measurements are strings too, so
 * any number format is kept exactly as the caller supplies it and nothing is parsed or checked.
 */
using System;

namespace NORMETO.VSP
{

    /// <summary>
    /// [Serializable] lets runtime serializers that honor the attribute store the private fields
    /// below by name. Renaming a field therefore changes the serialized form, even though the
    /// property names stay the same.
    /// </summary>
    [Serializable]
    public class FrameInfo
    {
        public string FrameSource
        {
            get { return this._frameSource; }
            set { this._frameSource = value; }
        }

        public string FrameType
        {
            get { return this._frameType; }
            set { this._frameType = value; }
        }

        public string FrameEyeSize
        {
            get { return this._frameEyeSize; }
            set { this._frameEyeSize = value; }
        }

        public string DistanceBetweenLenses
        {
            get { return this._distanceBetweenLenses; }
            set { this._distanceBetweenLenses = value; }
        }

        public string FrameTempleMeasurement
        {
            get { return this._frameTempleMeasurement; }
            set { this._frameTempleMeasurement = value; }
        }

        public string FrameManufacturer
        {
            get { return this._frameManufacturer; }
            set { this._frameManufacturer = value; }
        }

        public string FrameCollection
        {
            get { return this._frameCollection; }
            set { this._frameCollection = value; }
        }

        public string FrameName
        {
            get { return this._frameName; }
            set { this._frameName = value; }
        }

        public string FrameColor
        {
            get { return this._frameColor; }
            set { this._frameColor = value; }
        }

        /// <summary>
        /// Wholesale and retail cost are strings. Any arithmetic on them needs parsing by the
        /// caller, and an unset value reads as null.
        /// </summary>
        public string FrameWholesaleCost
        {
            get { return this._frameWholesaleCost; }
            set { this._frameWholesaleCost = value; }
        }

        public string FrameRetailCost
        {
            get { return this._frameRetailCost; }
            set { this._frameRetailCost = value; }
        }

        public string FrameShape
        {
            get { return this._frameShape; }
            set { this._frameShape = value; }
        }

        /// <summary>
        /// Each of these three measurement properties maps one-to-one to its own backing field;
        /// none is derived from another.
        /// </summary>
        public string BMeasurement
        {
            get { return this._bMeasurement; }
            set { this._bMeasurement = value; }
        }

        public string EDMeasurement
        {
            get { return this._edMeasurement; }
            set { this._edMeasurement = value; }
        }

        public string CMeasurement
        {
            get { return this._cMeasurement; }
            set { this._cMeasurement = value; }
        }

        /// <summary>
        /// Free text for the lab; no length or content limit is applied here.
        /// </summary>
        public string LabSpecialInstructions
        {
            get { return this._labSpecialInstructions; }
            set { this._labSpecialInstructions = value; }
        }

        /// <summary>
        /// Backing fields default to null, so an unset property returns null rather than an empty
        /// string.
        /// </summary>
        private string _frameSource;
        private string _frameType;
        private string _frameEyeSize;
        private string _distanceBetweenLenses;
        private string _frameTempleMeasurement;
        private string _frameManufacturer;
        private string _frameCollection;
        private string _frameName;
        private string _frameColor;
        private string _frameWholesaleCost;
        private string _frameRetailCost;
        private string _frameShape;
        private string _bMeasurement;
        private string _edMeasurement;
        private string _cMeasurement;
        private string _labSpecialInstructions;

    }
}
