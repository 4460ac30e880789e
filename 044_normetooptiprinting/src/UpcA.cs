using System;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using normeto.opti.utilities;
using System.Drawing.Printing;

namespace normeto.opti.printing
{
    /// <summary>
    /// Holds the digits of a UPC-A code and draws it with GDI+ in inches. The order is quiet zone,
    /// lead guard, six L-coded digits (type and manufacturer), centre separator, six R-coded digits
    /// (product and check), tail guard and quiet zone.
    /// </summary>
    public class UpcA 
    {
        #region Member Variables
        private string _sManufacturerCode;
        private string _sProductCode;
        private string _sChecksumDigit;
        private string _sName = "UPC-A";
        private float _fMinimumAllowableScale = 0.8f;
        private float _fMaximumAllowableScale = 2.0f;
        private float _fWidth = 1.469f;

        private float _fHeight = 0.8f;
        private float _fFontSize = 6.5f;

        
        private float _fScale = 1.0f;

        /// <summary>
        /// L-code patterns indexed by digit value, seven modules each, where "1" is a dark bar.
        /// </summary>
        private string[]    _aLeft      = new string[] {
		                                                    "0001101",
		                                                    "0011001",
		                                                    "0010011",
		                                                    "0111101",
		                                                    "0100011",
		                                                    "0110001",
		                                                    "0101111",
		                                                    "0111011",
		                                                    "0110111",
		                                                    "0001011"};
        /// <summary>
        /// R-code patterns, each the bitwise complement of the L-code for the same digit, for
        /// example 0001101 and 1110010 for 0.
        /// </summary>
        private string[]    _aRight     = new string[] {
		                                                    "1110010",
		                                                    "1100110",
		                                                    "1101100",
		                                                    "1000010",
		                                                    "1011100",
		                                                    "1001110",
		                                                    "1010000",
		                                                    "1000100",
		                                                    "1001000",
		                                                    "1110100"};
        private string      _sQuiteZone = "0000000000";
        private string      _sLeadTail  = "101";
        private string      _sSeparator = "01010";
        private string      _sProductType="0";

        #endregion
        #region Member Properties
        /// <summary>
        /// Gets the UPC Name
        /// </summary>
        public string Name
        {
            get {return _sName;}
        }
        /// <summary>
        /// Gets the minimum allowable user scale.  
        /// </summary>
        public float MinimumAllowableScale
        {
            get {return _fMinimumAllowableScale;}
        }
        /// <summary>
        /// Gets the maximum allowable user scale.
        /// </summary>
        public float MaximumAllowableScale
        {
            get {return _fMaximumAllowableScale;}
        }
        /// <summary>
        /// Gets the entire width of the symbol in inches.  Includes patterns, digits, and quiet zone.
        /// </summary>
        public float Width
        {
            get{return _fWidth;}
        }
        /// <summary>
        /// Gets the height of the UPC patterns (white space.)  This dimension does not include the digits.
        /// </summary>
        public float Height
        {
            get{return _fHeight;}
        }
        /// <summary>
        /// Gets the point size of the type used to print the digits.
        /// </summary>
        public float FontSize
        {
            get{return _fFontSize;}
        }
        /// <summary>
        /// Gets or sets the scale.  User-entered scale factor; value should
        /// be between MinimumAllowableScale and MaximumAllowableScale.  Default is 1.0
        /// </summary>
        public float Scale
        {
            get 
            {
                return _fScale;
            }
            set
            {
                // Both limits are inclusive, so 0.8 and 2.0 are accepted.
                if ((value < _fMinimumAllowableScale)||(value > _fMaximumAllowableScale))
                    throw new Exception("Scale value out of allowable range.  Value must be between " + _fMinimumAllowableScale.ToString() + " and " + _fMaximumAllowableScale.ToString());

                _fScale = value;
            }
        }
        /// <summary>
        /// Product Type Code (Digit 0 of UPC).
        /// </summary>
        public string ProductType
        {
            get { return _sProductType; }
            set { _sProductType = value; }
        }
        /// <summary>
        /// Gets or sets the manufacturer's code number (Digits 1-5 of the UPC)
        /// </summary>
        public string ManufacturerCode
        {
            get 
            {
                return _sManufacturerCode;
            }
            set
            {
                 // A null value throws NullReferenceException here. Only the length is checked, so
                 // non-digit characters get through. They are skipped when patterns are built and
                 // count as 0 in the checksum.
                 if (value.Length != 5)
                    throw new Exception("The manufacturer number must be 5 digits.");

                _sManufacturerCode = value; 
            }
        }
        /// <summary>
        /// Gets or sets the product identification number (Digits 6-10 of the UPC) 
        /// </summary>
        public string ProductCode
        {
            get 
            {
                return _sProductCode;
            }
            set
            {
                // Same rules as ManufacturerCode.
                if (value.Length != 5)
                    throw new Exception("The product identification number must be 5 digits."); 
                
                _sProductCode = value; 
            }   
        }
        /// <summary>
        /// Gets or sets the checksum digit (Digit 11 of the UPC) 
        /// </summary>
        public string ChecksumDigit
        {
            get 
            {
                return _sChecksumDigit;
            }
            // This value is not validated. Every drawing method recalculates it first, so a value
            // set here or through the four-argument constructor is replaced before printing.
            set{_sChecksumDigit = value; }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new UpcaBarcode without specifying the UPC digits.
        /// </summary>
        public UpcA()
        {
            
        }
        /// <summary>
        /// Initializes a new UpcaBarcode using 10-digit UPC (5 digit Manufacturer's number and 5 digit product id number)
        /// </summary>
        /// <param name="mfgNumber">Manufacturer's Number</param>
        /// <param name="productId">Product Identification Number</param>
        public UpcA(string mfgNumber, string productId)
        {
            ProductType = "0";
            this.ManufacturerCode = mfgNumber;
            this.ProductCode = productId;
            CalculateChecksumDigit();
        }
        /// <summary>
        /// Initializes a new UpcaBarcode using 11-digit UPC (1 digit product type, 5 digit Manufacturer's number and 5 digit product id number)
        /// </summary>
        /// <param name="productType">Product Type Code (Digit 0)</param>
        /// <param name="mfgNumber">Manufacturer's Number (Digits 1-5)</param>
        /// <param name="productId">Product Identification Number (Digits 6-10)</param>
        
        public UpcA(string productType,string mfgNumber, string productId)
        {
            ProductType = productType;
            ManufacturerCode = mfgNumber;
            ProductCode = productId;
            CalculateChecksumDigit();
        }
        /// <summary>
        /// Initializes a new UpcaBarcode using 12-digit UPC (1 digit product type, 5 digit Manufacturer's number, 5 digit product id number and checksum digit)
        /// </summary>
        /// <param name="productType">Product Type Code (Digit 0)</param>
        /// <param name="mfgNumber">Manufacturer's Number (Digits 1-5)</param>
        /// <param name="productId">Product Identification Number (Digits 6-10)</param>
        /// <param name="checkDigit">Checksum Digit (Digit 11)</param>
        public UpcA(string productType,string mfgNumber, string productId, string checkDigit)
        {
            ProductType = productType;
            ManufacturerCode = mfgNumber;
            ProductCode = productId;
            ChecksumDigit = checkDigit;
        }
        public UpcA(string upc)
        {
            // A null upc throws here.
            upc = upc.Trim();
            // Short codes are padded with leading zeros and long ones cut to their first 12
            // characters, so "3600029145" becomes "003600029145".
            while(upc.Length<12)
                upc = "0" + upc;

            if (upc.Length > 12)
                upc = upc.Substring(0, 12);

            ProductType = upc.Substring(0, 1);
            ManufacturerCode = upc.Substring(1, 5);
            ProductCode = upc.Substring(6, 5);
            string check = upc.Substring(11, 1);
            //Checksum.
            CalculateChecksumDigit();
            // The given check digit is only compared, and the computed one is kept. On a mismatch
            // a modal message box blocks until closed. "036000291452" passes, while one ending in
            // 3 shows the box with 2.
            if (ChecksumDigit != check)
                MessageBox.Show("Not a valid UPC.  Printing Valid Code:" + ProductType + " " + ManufacturerCode + " " + ProductCode + " " + ChecksumDigit);
        }
        #endregion
        #region Painting Methods
        /// <summary>
        /// y0 is pt.Y taken directly as inches, because the page unit is set to inches, and the
        /// bars start at x = 0.
        /// </summary>
        public  void DrawUpcaBarcode( Graphics g, Point pt)
        {
            //Time to paint! Draw from left to right.

            float xWidth= this.Width * this.Scale; // Width * scale;
            float yHeight = this.Height * this.Scale; //Height * scale;

            // Example: Width 1.469 at scale 1 gives about 0.013 inch per module.
            float fBarWidth =xWidth / 113.0f;     //There are 113 modules in a UPC-A code (including quiet zones)
            // Saved state is restored at the end, so the caller's PageUnit and PageScale are left
            // unchanged.
            GraphicsState gs = g.Save();
            SolidBrush sb = new SolidBrush(Color.Black);
            
            
            g.PageUnit = GraphicsUnit.Inch;
            g.PageScale = 1;


            float   xPos = 0;
            StringBuilder sText = new StringBuilder();
            float  x0 = pt.X;
            float y0 = pt.Y;
            float lastX = 0;
            System.Drawing.Font upfont = new Font("Arial", _fFontSize * this.Scale);

            CalculateChecksumDigit();
            sText.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{1}{0}", new object[]{this._sQuiteZone, this._sLeadTail, 
                                                                            ConvertToDigitPatterns(ProductType, this._aLeft),
                                                                            ConvertToDigitPatterns(ManufacturerCode, this._aLeft),
                                                                            this._sSeparator,
                                                                            ConvertToDigitPatterns(ProductCode, this._aRight),
                                                                            ConvertToDigitPatterns(ChecksumDigit, this._aRight)});
            string sPattern = sText.ToString();
            // This is the height of one text line in the digit font. Bars are shortened by it so
            // the digits fit below them within Height.
            float tall = g.MeasureString(sPattern, upfont).Height;

            // Pattern indices: 0-9 quiet, 10-12 lead guard, 13-19 type, 20-54 manufacturer, 55-59
            // separator, 60-94 product, 95-101 check, 102-104 tail.
            for (int pos = 0; pos < sText.Length; pos++)
            {
                if (sPattern.Substring(pos, 1) == "1")
                {
                    // While x0 still equals pt.X, it takes the left edge of the first dark module,
                    // the lead guard at index 10. All digit positions are derived from it.
                    if (x0 == pt.X)
                        x0 = xPos;

                    g.FillRectangle(sb, xPos, y0, fBarWidth, yHeight-tall);
                }
                xPos += fBarWidth;
                lastX = xPos;
            }

            // The product type is drawn just left of the lead guard.
            xPos = x0 - g.MeasureString(this.ProductType, upfont).Width;
            float topAlign = y0 + (yHeight - tall);
            g.DrawString(this.ProductType, upfont, sb, new PointF(xPos, topAlign));

            // Net effect: the manufacturer digits are right-aligned to end 45 modules after x0,
            // where the centre separator starts at index 55.
            xPos += g.MeasureString(this.ProductType, upfont).Width + (45.0f * fBarWidth) - g.MeasureString(ManufacturerCode,upfont).Width;
            g.DrawString(this.ManufacturerCode, upfont, sb, new PointF(xPos, topAlign));

            // Product digits start 50 modules after x0, at index 60.
            xPos += g.MeasureString(this.ManufacturerCode, upfont).Width + (5.0f * fBarWidth);
            g.DrawString(this.ProductCode, upfont, sb, new PointF(xPos, topAlign));

            // The check digit starts 96 modules after x0, beyond the tail guard that ends at index
            // 104.
            xPos += (46f * fBarWidth) ;
            g.DrawString(this.ChecksumDigit, upfont, sb, new PointF(xPos, topAlign));

            g.Restore(gs);
        }
       
        /// <summary>
        /// Portrait layout with a one-module quiet zone, with pt in hundredths of an inch. Indices:
        /// 0 quiet, 1-3 lead, 4-10 type, 11-45 manufacturer, 46-50 separator, 51-85 product, 86-92
        /// check, 93-95 tail, 96 quiet.
        /// </summary>
        public float DrawUpcBarcode_old(Graphics g, Point pt, float Scale, float Width, float Height)
        {
            //Time to paint! Draw from left to right.

            float xWidth = Width * Scale; // Width * scale;
            float yHeight = Height * Scale; //Height * scale;

            float fBarWidth = xWidth / 113.0f;     //There are 113 modules in a UPC-A code (including quiet zones)
            GraphicsState gs = g.Save();
            

            g.PageUnit = GraphicsUnit.Inch;
            g.PageScale = 1;
            
            SolidBrush sb = new SolidBrush(Color.Black) ;

            
            float xPos = 0;
            
            StringBuilder sText = new StringBuilder();
            float x0 = pt.X/100.0f;
            float y0 = pt.Y/100.0f;
            float lastX = 0;
            Font upfont = new Font("Arial", _fFontSize*this.Scale);

            CalculateChecksumDigit();
            sText.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{1}{0}", new object[]{"0", this._sLeadTail, 
                                                                            ConvertToDigitPatterns(ProductType, this._aLeft),
                                                                            ConvertToDigitPatterns(ManufacturerCode, this._aLeft),
                                                                            this._sSeparator,
                                                                            ConvertToDigitPatterns(ProductCode, this._aRight),
                                                                            ConvertToDigitPatterns(ChecksumDigit, this._aRight)});
            string sPattern = sText.ToString();
            float tall = g.MeasureString(sPattern, upfont).Height;

            xPos = x0;
            for (int pos = 0; pos < sText.Length; pos++)
            {
                if (sPattern.Substring(pos, 1) == "1")
                {
                    // Manufacturer, separator and product bars are shortened to leave room for the
                    // text line. Guards, type and check bars run full height.
                    if ((pos>10)&&(pos<87))
                    g.FillRectangle(sb, xPos, y0, fBarWidth, yHeight - tall);
                    else
                    g.FillRectangle(sb, xPos, y0, fBarWidth, yHeight);
                }
                xPos += fBarWidth;
                lastX = xPos;
            }

            xPos = x0 - g.MeasureString(this.ProductType, upfont).Width;

            float topAlign = y0 + (yHeight - tall);

            xPos += (48.0f * fBarWidth) - g.MeasureString(ManufacturerCode,upfont).Width;
            // All four groups are drawn as one space-separated string.
            g.DrawString(" " + ProductType + " " + ManufacturerCode + " " + ProductCode + " " + ChecksumDigit, upfont, sb, new PointF(xPos, topAlign));

            //return CursorPosition value.
            g.Restore(gs);
            // Returns 35 modules converted to device pixels. At 96 dpi and 0.013 inch per module
            // that is about 44.
            return ((g.DpiX)*35.0f) * fBarWidth;
        }
        public float DrawUpcBarcode(Graphics g, Point pt, float Scale, float Width, float Height, bool landscape)
        {
            // This overload always passes noleadingnum = true, so a portrait call through it uses
            // the one-module layout.
            return DrawUpcBarcode(g, pt, Scale, Width, Height, true,landscape);
        }

        public float DrawUpcBarcode(Graphics g, Point pt, float Scale, float Width, float Height, bool noleadingnum,bool landscape)
        {
            // Only portrait with no leading number falls back. Landscape always uses the full
            // layout below.
            if (noleadingnum && !landscape)
            {
                return DrawUpcBarcode_old(g, pt, Scale, Width, Height);
            }
            //Time to paint! Draw from left to right.

            float xWidth = Width * Scale; // Width * scale;
            float yHeight = Height * Scale; //Height * scale;

            float fBarWidth = xWidth / 113.0f;     //There are 113 modules in a UPC-A code (including quiet zones)
            GraphicsState gs = g.Save();
            
            g.PageUnit = GraphicsUnit.Inch;
            g.PageScale = 1;
            
            
            SolidBrush sb = new SolidBrush(Color.Black);
            StringBuilder sText = new StringBuilder();
            // pt is in hundredths of an inch, so (150, 200) is 1.5 in across and 2 in down.
            float x0 = pt.X / 100.0f;
            float y0 = pt.Y / 100.0f;
            float xPos, yPos;
            Font upfont = new Font("Arial", _fFontSize * this.Scale);

            CalculateChecksumDigit();
            sText.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{1}{0}", new object[]{this._sQuiteZone, this._sLeadTail, 
                                                                            ConvertToDigitPatterns(ProductType, this._aLeft),
                                                                            ConvertToDigitPatterns(ManufacturerCode, this._aLeft),
                                                                            this._sSeparator,
                                                                            ConvertToDigitPatterns(ProductCode, this._aRight),
                                                                            ConvertToDigitPatterns(ChecksumDigit, this._aRight)});
            string sPattern = sText.ToString();
            float tall = g.MeasureString(sPattern, upfont).Height;

            xPos = x0;
            yPos = y0;
            for (int pos = 0; pos < sText.Length; pos++)
            {
                if (sPattern.Substring(pos, 1) == "1")
                {
                    if (!landscape)
                    {
                        // Indices 20-55 and 60-94 cover the manufacturer and product digits, and
                        // those bars are shortened for the text line. Guards, type and check digit
                        // run full height.
                        if (((pos > 19) && (pos < 56))||((pos > 59) && (pos < 95)))
                            g.FillRectangle(sb, xPos, y0, fBarWidth, yHeight - tall);
                        else
                            g.FillRectangle(sb, xPos, y0, fBarWidth, yHeight);
                     }
                    else
                    {
                        // In landscape, modules advance down the page from y0. Each is a
                        // horizontal bar of length yHeight (or shortened) and thickness fBarWidth.
                        if (((pos > 19) && (pos < 56)) || ((pos > 59) && (pos < 95)))
                            g.FillRectangle(sb, x0, yPos, yHeight - tall, fBarWidth);
                        else
                            g.FillRectangle(sb, x0, yPos, yHeight, fBarWidth);
                    }
                }
                if (!landscape)
                    xPos += fBarWidth;
                else
                    yPos += fBarWidth;
            }

            StringFormat format = new StringFormat();
            if (!landscape)
            {
                xPos = x0 - g.MeasureString(this.ProductType, upfont).Width;
                yPos = y0 + (yHeight - tall);
            }
            else
            {
                // Digits are rotated to run along the stack of bars and placed just right of the
                // shortened bars.
                format.FormatFlags |= StringFormatFlags.DirectionVertical;
                xPos = x0 + (yHeight - tall);
                yPos = y0+0.05f;
                
            }
            g.DrawString(this.ProductType, upfont, sb, new PointF(xPos, yPos),format);

            // Same offsets as portrait, applied along y.
            if (!landscape)
                xPos += g.MeasureString(this.ProductType, upfont).Width + (45.0f * fBarWidth) - g.MeasureString(ManufacturerCode, upfont).Width;
            else
                yPos += g.MeasureString(this.ProductType, upfont).Width + (45.0f * fBarWidth) - g.MeasureString(ManufacturerCode, upfont).Width;
            g.DrawString(this.ManufacturerCode, upfont, sb, new PointF(xPos, yPos), format);

            if (!landscape)
                xPos += g.MeasureString(this.ManufacturerCode, upfont).Width + (5.0f * fBarWidth);
            else
                yPos += g.MeasureString(this.ManufacturerCode, upfont).Width + (5.0f * fBarWidth);
            g.DrawString(this.ProductCode, upfont, sb, new PointF(xPos, yPos), format);

            if (!landscape)
                xPos += (46f * fBarWidth);
            else
                yPos += (46f * fBarWidth);
            g.DrawString(this.ChecksumDigit, upfont, sb, new PointF(xPos, yPos), format);

            //return CursorPosition value.
            g.Restore(gs);
            // Returns 40 modules in device pixels, about 50 at 96 dpi with the default width.
            return ((g.DpiX) * 40.0f) * fBarWidth;
        }


        /// <summary>
        /// Creates UPCA barcode image. 
        /// </summary>
        /// <returns>Bitmap</returns>
        public Bitmap CreateBitmap()
        {
            // ** Time to paint! Draw from left to right. **
            // Get overall width & height of barcode to drawn
            float xWidth = this.Width * this.Scale * 100.0f;
            // Size in pixels is inches times 100, so the default 1.469 by 0.8 at scale 1 gives a
            // 146 by 80 bitmap. The caller owns the returned bitmap.
            float yHeight = this.Height * this.Scale * 100.0f;
            // Allocate bitmap based on computed widths
            Bitmap map = new Bitmap((int) xWidth, (int) yHeight);
            Graphics gr = Graphics.FromImage(map);
            // Draw actual/final U.P.C. bar-code on bitmap
            DrawUpcaBarcode(gr, new Point(0, 0));
            
            // Release graphics resource
            gr.Dispose();
            return map;
        }
       /// <summary>
       /// Converts the Manufacturer's Number and the Product Identifictaion Number to the pattern c
       /// corresponding to each digit of those numbers.
       /// </summary>
       /// <param name="inputNumber"> The number or combination of numbers to convert</param>
       /// <param name="patterns">L-Code or R-Code patterns.  Determines whether to create a Left- or Right-facing Code</param>
       /// <returns>A string representing the barcode pattern</returns>
        private string ConvertToDigitPatterns(string inputNumber,string[] patterns)
        {
            StringBuilder sb = new StringBuilder();
            int iTemp =0;

            for (int i = 0; i < inputNumber.Length; i++)
            {
                // Only characters that parse as a digit add a pattern. Others are skipped, which
                // shortens the result and shifts later bars left. Null input throws.
                if (Int32.TryParse(inputNumber.Substring(i,1),out iTemp))
                {
                    sb.Append(patterns[iTemp]);
                }
            }
            return sb.ToString();
        }
        #endregion
        #region Checksum Calculations
        /// <summary>
        /// Calculates the 12th(checksum) digit.  After calculations, set the class's ChecksumDigit property to the value.
        /// </summary>
        public void CalculateChecksumDigit()
        {
            StringBuilder sb = new StringBuilder();
            int iTotal, iDigit, iChecksumDigit;
            // A one-character type adds itself, and a two-character type goes through
            // NORMETOString.substring at index 1. Any other length, including null, leaves the
            // buffer empty, so the check digit becomes 0.
            if (ProductType != null && ProductType.Length == 1)
            { 
                sb.Append(ProductType);
                if (ManufacturerCode != null)
                    sb.Append(ManufacturerCode);
                if (ProductCode != null)
                    sb.Append(ProductCode);
            }
            else if (ProductType != null && ProductType.Length == 2)
            {                
                var prodtype = NORMETOString.substring(this.ProductType, 1, 1);
                if (prodtype != null)
                    sb.Append(prodtype);
                if (ManufacturerCode != null)
                    sb.Append(ManufacturerCode);
                if (ProductCode != null)
                    sb.Append(ProductCode);
            }

            iTotal = 0;
            iDigit = 0;
            // Odd positions (1st, 3rd, ... 11th) are weighted 3 and even ones 1. Non-digit or
            // missing characters count as 0.
            for(int i = 1; i <= sb.Length;i++)
            {
                iDigit = 0;
                string sVal = NORMETOString.substring(sb.ToString(), i - 1, 1);
                if (!string.IsNullOrEmpty(sVal))
                {
                    try
                    {
                        iDigit = Convert.ToInt32(sVal);
                    }
                    catch (Exception)
                    {

                    }
                }
                if ((i % 2) == 0)
                {
                    iTotal += iDigit;
                }
                else
                {
                    iTotal += (iDigit * 3);
                }
            }
            // Example for 03600029145: odd digits 0+6+0+2+1+5 = 14, times 3 is 42, and even digits
            // 3+0+0+9+4 = 16, giving a total of 58. The check digit is (10 - 8) % 10 = 2. The
            // outer modulo turns 10 into 0 when the total ends in 0.
            iChecksumDigit = (10 - (iTotal % 10)) % 10;
            ChecksumDigit = iChecksumDigit.ToString();
            
        }
        #endregion
    }
}
