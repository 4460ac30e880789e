namespace ImportZenvedexUPCCD
{
    /// <summary>
    /// One frame of the frames catalog file (a row of table frameupccd): its catalog and UPC
    /// numbers, names, sizes, prices and flags, as text the way the file gives them. The colour
    /// codes are not in the file.
    /// </summary>
    public class FrameUPCCD
    {
        public long fpcid;
        public long upc;
        public string frameid, man, collection, style, color, color_code, lcolor, lcolor_code, eye, bridge, tmpls, dbl, a, b, circ, ed, edangle;
        public string fprice, fthprice, ftpprice, fcwprice, material, fg, rt, brand, eyewt, status, pg, fshape, new_fr, pchanged, gender, age, country, mansku, year;

        public FrameUPCCD(long fpcid, long upc, string frameid, string man, string collection, string style, string color, string lcolor,
            string eye, string bridge, string tmpls, string dbl, string a, string b, string circ, string ed, string edangle,
            string fprice, string fthprice, string ftpprice, string fcwprice, string material, string fg, string rt, string brand,
            string eyewt, string status, string pg, string fshape, string new_fr, string pchanged, string gender, string age,
            string country, string mansku, string year)
        {
            this.fpcid = fpcid; this.upc = upc; this.frameid = frameid; this.man = man; this.collection = collection;
            this.style = style; this.color = color; this.lcolor = lcolor; this.eye = eye; this.bridge = bridge;
            this.tmpls = tmpls; this.dbl = dbl; this.a = a; this.b = b; this.circ = circ; this.ed = ed; this.edangle = edangle;
            this.fprice = fprice; this.fthprice = fthprice; this.ftpprice = ftpprice; this.fcwprice = fcwprice;
            this.material = material; this.fg = fg; this.rt = rt; this.brand = brand; this.eyewt = eyewt; this.status = status;
            this.pg = pg; this.fshape = fshape; this.new_fr = new_fr; this.pchanged = pchanged; this.gender = gender;
            this.age = age; this.country = country; this.mansku = mansku; this.year = year;
        }
    }
}
