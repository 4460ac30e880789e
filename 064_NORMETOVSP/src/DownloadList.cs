/*
 * Fetches reference lists from the VSP service as name-value replies and turns them into
 * DownloadCollection objects made of DownloadItem entries. getList maps a VSP_List_Download_Type
 * number to one of the per-list methods. Each per-list method calls downloadData with the caller's
 * version and two fixed strings: the name of the request field that carries the version, and the
 * tail handed to RequestMessage.getResponse. downloadData builds the request and passes the reply
 * to the DownloadCollection constructor. That constructor reads a status, then a list version,
 * then a flat run of id, name and applicability fields, and cuts the run into items. DownloadItem
 * can also wrap lens, lab and catalog objects directly, keeping the source object in baseobj.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace NORMETO.VSP
{
    public class DownloadList : RequestItem
   {
       /// <summary>
       /// The credentials go to the RequestItem base unchanged, and this class adds no state of its
       /// own.
       /// </summary>
       public DownloadList(string requesterId, string requesterPassword)
                : base(requesterId, requesterPassword)
        {
           
        }

        /// <summary>
        /// Compares num with each VSP_List_Download_Type value in turn and passes the version
        /// through unchanged. A number that matches none of them returns a new collection whose
        /// Items list is empty and whose Error is null, so no request is made for it.
        /// </summary>
        public DownloadCollection getList(int num, string version)
       {
           
            if (num == (int)VSP_List_Download_Type.VSP_Lab_Lists) return getLabList(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Lens_List) return getLensList(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Relationship_Code_List) return getRelationshipCode(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Lens_Materials_List) return getLensMaterial(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Lens_Styles_1_List) return getLensStyles1(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Lens_Styles_2_List) return getLensStyles2(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Lens_Styles_3_List) return getLensStyles3(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Lens_Tints_List) return getLensTints(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Tint_Types_List) return getLensTintTypes(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Tint_Types_Sample_List) return getLensTintTypeSamples(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Bevels_List) return getLensBevel(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Edge_List) return getLensEdge(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Thickness_List) return getLensThickness(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Post_Auth_Replacement_Repair_Reason_List) return getPostAuthReplacementOrRepairReason(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Contact_Lens_Material_List) return getContactLensMaterial(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Contact_Lens_Reason_List) return getContactLensReasons(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Contact_Lens_Service_List) return getContactLensServices(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Contact_Lens_Supply_Program_List) return getContactLensSupplyProgram(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Exam_Types_List) return getExamTypes(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Exam_CPT_Codes_List) return getExamCPTCodes(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Frame_Suppliers_List) return getFrameSupplier(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Frame_Item_Types_List) return getFrameType(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Frame_Shapes_List) return getFrameShape(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Anti_Reflective_Lens_Coating_Options_List) return getAntiRefCoatOptions(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Scratch_Coat_Options_List) return getScratchCoatOptions(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Glass_Coating_Options_List) return getGlassCoatOptions(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Mirror_Sky_Coating_Options_List) return getMirrorSkiCoatOptions(version);
            else if (num == (int)VSP_List_Download_Type.VSP_UV_Coating_Options_List) return getUVCoatOptions(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Press_on_Prism_List) return getPressOnPrism(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Nose_Pads_List) return getNosePads(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Slab_Off_List) return getSlabOff(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Manufacturers_List) return getManufacturers(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Newsletter_List) return getNewsletter(version);
            else return new DownloadCollection();
        }

        /// <summary>
        /// Every list method below follows this pattern: the second argument names the request
        /// field for the client's list version, and the third is the tail given to
        /// RequestMessage.getResponse. Only getFrameShape does further work on the result.
        /// </summary>
        public DownloadCollection getLabList(string labListVersion)
        {
            return downloadData(labListVersion, "LSvlb", "|LSlab=?");
        }

        public DownloadCollection getLensList(string lensListVersion)
        {
            return downloadData(lensListVersion, "LSvlt", "|LSlnt=?");
        }

       public DownloadCollection getRelationshipCode(string relationshipVersion)
       {
         
            return downloadData(relationshipVersion, "LSvrc", "|LSrlc=?");
       }

       public DownloadCollection getLensMaterial(string lensMaterialVersion)
       {
             return downloadData(lensMaterialVersion, "LSvlm", "|LSlnm=?");
       }

       public DownloadCollection getLensStyles1(string lensStyles1Version)
       {
            return downloadData(lensStyles1Version, "LSvl1", "|LSls1=?");
       }

       public DownloadCollection getLensStyles2(string lensStyles2Version)
       {
            return downloadData(lensStyles2Version, "LSvl2", "|LSls2=?");
        }

       public DownloadCollection getLensStyles3(string lensStyles3Version)
       {
             return downloadData(lensStyles3Version, "LSvl3", "|LSls3=?");
       }

       public DownloadCollection getLensTints(string lensTintsVersion)
       {
         
            return downloadData(lensTintsVersion, "LSvli", "|LSlti=?");
       }

       public DownloadCollection getLensTintTypes(string lensTintTypesVersion)
       {
         
            return downloadData(lensTintTypesVersion, "LSvlp", "|LSltt=?");
       }

       public DownloadCollection getLensTintTypeSamples(string lensTintTypeSamplesVersion)
       {
          
            return downloadData(lensTintTypeSamplesVersion, "LSvls", "|LSlts=?");
       }

       public DownloadCollection getLensBevel(string lensBevelVersion)
       {
            return downloadData(lensBevelVersion, "LSvll", "|LSlbv=?");
       }

       public DownloadCollection getLensEdge(string lensEdgeVersion)
       {
              return downloadData(lensEdgeVersion, "LSvle", "|LSled=?");
       }

       public DownloadCollection getLensThickness(string lensThicknessVersion)
       {
          
            return downloadData(lensThicknessVersion, "LSvlk", "|LSltk=?");
       }

       public DownloadCollection getPostAuthReplacementOrRepairReason(string postAuthReplacementVersion)
       {
          
            return downloadData(postAuthReplacementVersion, "LSvrr", "|LSrrr=?");
       }

       public DownloadCollection getContactLensMaterial(string contactLensMaterialVersion)
       {
        
            return  downloadData(contactLensMaterialVersion, "LSvcm", "|LSclm=?");
       }

       public DownloadCollection getContactLensReasons(string contactLensReasonsVersion)
       {
        
            return downloadData(contactLensReasonsVersion, "LSvcr", "|LSclr=?");
       }

       public DownloadCollection getContactLensServices(string contactLensServicesVersion)
       {
          
            return downloadData(contactLensServicesVersion, "LSvcs", "|LScls=?");
       }

       public DownloadCollection getContactLensSupplyProgram(string conLensSuppProgVersion)
       {

           return downloadData(conLensSuppProgVersion, "Lsvcy", "|LScly=?");
       }

       public DownloadCollection getExamTypes(string examTypesVersion)
       {
          
            return downloadData(examTypesVersion, "LSvet", "|LSext=?");
       }

       public DownloadCollection getExamCPTCodes(string examCPTCodesVersion)
       {
       
            return downloadData(examCPTCodesVersion, "LSvec", "|LSexc=?");
       }

       public DownloadCollection getFrameSupplier(string frameSupplierVersion)
       {
          
            return downloadData(frameSupplierVersion, "LSvfs", "|LSfrs=?");
       }

       public DownloadCollection getFrameType(string frameTypeVersion)
       {
        
            return downloadData(frameTypeVersion, "LSvft", "|LSfrt=?");
       }

       /// <summary>
       /// Frame shape ids are cut at their first space, so an Id of "AB CD" becomes "AB". An Id
       /// with no space, or a null Id, is left as it is.
       /// </summary>
       public DownloadCollection getFrameShape(string frameShapeVersion)
       {
           DownloadCollection dl = downloadData(frameShapeVersion, "LSvfsh", "|LSfsh=?");
           // The parsing constructor leaves Items null when the reply had a non-success status or
           // held only the status. In those cases a new empty collection is returned in place of
           // the parsed one, so the caller gets an empty list with no Error set.
           if (dl == null || dl.Items == null) return new DownloadCollection();
           // Items are changed in place through Id's public setter, so the returned collection is
           // the parsed one, not a copy.
           foreach (DownloadItem item in dl.Items)
           {
               int space = item.Id == null ? -1 : item.Id.IndexOf(" ");
               if (space >= 0) item.Id = item.Id.Substring(0, space);
           }
           return dl;
       }

       public DownloadCollection getAntiRefCoatOptions(string antiRefCoatOptionsVersion)
       {
           
            return downloadData(antiRefCoatOptionsVersion, "LSvar", "|LSaro=?");
       }

       public DownloadCollection getScratchCoatOptions(string scratchCoatOptionsVersion)
       {
           
            return downloadData(scratchCoatOptionsVersion, "LSvsc", "|LSsco=?");
       }

       public DownloadCollection getGlassCoatOptions(string glassCoatOptionsVersion)
       {
          
            return downloadData(glassCoatOptionsVersion, "LSvgc", "|LSgco=?");
       }

       public DownloadCollection getMirrorSkiCoatOptions(string mirrorSkiCoatOptionsVersion)
       {
           
            return downloadData(mirrorSkiCoatOptionsVersion, "LSvmc", "|LSmco=?");
       }

       public DownloadCollection getUVCoatOptions(string uVCoatOptionsVersion)
       {
          
            return downloadData(uVCoatOptionsVersion, "LSvuc", "|LSuco=?");
       }

       public DownloadCollection getPressOnPrism(string pressOnPrismVersion)
       {
           return downloadData(pressOnPrismVersion, "LSvpp", "|LSppo=?");
       }

       public DownloadCollection getNosePads(string nosePadsVersion)
       {
          return downloadData(nosePadsVersion, "LSvnp", "|LSnpo=?");
       }

       public DownloadCollection getSlabOff(string slabOffVersion)
       {
            return downloadData(slabOffVersion, "LSvso", "|LSsoo=?");
       }

       public DownloadCollection getManufacturers(string manufacturersVersion)
       {
            return downloadData(manufacturersVersion, "LSvmf", "|LSlmf=?");
       }

       public DownloadCollection getNewsletter(string newsletterVersion)
       {
            return downloadData(newsletterVersion, "LSvnews", "|LSnews=?");
       }

       /// <summary>
       /// Request fields are built in order: the request type first, then the version field. The
       /// version field is added only when a version is given, so a null or empty version sends the
       /// request with no version field at all.
       /// </summary>
       private DownloadCollection downloadData(string version, string versionQueryName, string requestTail)
       {
            List<VSPNameValue> alNameValue = new List<VSPNameValue>();
            string qTail = requestTail;
            RequestMessage rm = new RequestMessage();
           

            alNameValue.Add(new VSPNameValue("Rt", "IDC-LIST"));

            if (!string.IsNullOrEmpty(version))
            {
                alNameValue.Add(new VSPNameValue(versionQueryName, version));
            }

            // The reply is parsed by the DownloadCollection constructor, and this method adds no
            // checks of its own on it.
            return new DownloadCollection(rm.getResponse(alNameValue, requestTail));

       }

    }

    /// <summary>
    /// One list entry: an id, a display name and an applicability flag. Name can be set only
    /// through a constructor, while Id and ApplicabletoVSPclaim stay writable, which getFrameShape
    /// relies on when it trims ids.
    /// </summary>
    public class DownloadItem
    {
        private string _id;
        private string _name;
        private string _applicationtoVSPclaim;

        /// <summary>
        /// Holds the lens, lab or catalog object the item was built from. It stays null for items
        /// made from three strings, as the reply parser makes them.
        /// </summary>
        public object baseobj;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        public string ApplicabletoVSPclaim
        {
            get { return _applicationtoVSPclaim; }
            set { _applicationtoVSPclaim = value; }
        }

        /// <summary>
        /// The reply parser passes empty strings for any field that was missing from a record.
        /// </summary>
        public DownloadItem(string id, string name, string applicabletoVSPclaim)
        {
            Id = id;
            Name = name;
            ApplicabletoVSPclaim = applicabletoVSPclaim;
        }

        /// <summary>
        /// Every constructor that wraps a source object sets the applicability flag to "B" and
        /// keeps the object in baseobj.
        /// </summary>
        public DownloadItem(VSP_Lens lens)
        {
            Id = lens.externalId;
            Name = lens.productDescription;
            ApplicabletoVSPclaim = "B";
            baseobj = lens;
        }

        public DownloadItem(VSP_Claim_Lab lens)
        {
            Id = lens.labId;
            // Joins lab name, city and state with no space before the bracket, so "North Lab",
            // "Reno" and "NV" give "North Lab(Reno, NV)".
            Name = lens.labName + "(" + lens.labPhysicalAddressCity + ", " + lens.labPhysicalAddressStateCode + ")";
            ApplicabletoVSPclaim = "B";
            baseobj = lens;
        }

        public DownloadItem(VSP_Catalog_Item item)
        {
            // Id comes from the catalog item's getIDCode, and Name from the item's own ToString.
            Id = item.getIDCode();
            Name = item.ToString();
            ApplicabletoVSPclaim = "B";
            baseobj = item;
        }

        /// <summary>
        /// Returns the name, so any control that shows an object through ToString displays the name
        /// and not the type.
        /// </summary>
        public override string ToString()
        {
            return _name;
        }
    }

    /// <summary>
    /// The result of one list download: the items, the list version the reply reported, and any
    /// error the reply carried. Error can be set only from within the assembly.
    /// </summary>
    public class DownloadCollection
    {
        private List<DownloadItem> _items;
        /// <summary>
        /// Taken from the second reply value on a successful reply that has more than the status;
        /// it stays null otherwise.
        /// </summary>
        private string _versionNumber;
        private Error _error;

        public List<DownloadItem> Items
        {
            get { return _items; }
            set { _items = value; }
        }

        public string VersionNumber
        {
            get { return _versionNumber; }
            set { _versionNumber = value; }
        }
        
        public Error Error
        {
            get { return _error; }
            internal set { _error = value; }
        }

        /// <summary>
        /// Starts with an empty Items list. The parsing constructor, unlike this one, leaves Items
        /// null until the reply proves to hold entries.
        /// </summary>
        public DownloadCollection()
        {
            Items = new List<DownloadItem>();
        }

        public DownloadCollection(List<VSPNameValue> values)
        {
            parseNameValue(values);
        }

        
        /// <summary>
        /// The reply is read first by position and then by name. The first value is a status where
        /// "0000" means success, and the second is the list version. The rest are LSid, LSnm and
        /// optionally LSapp fields, which are gathered until the record-ending field appears; that
        /// field adds an item and clears the three values. For example, status "0000", version "7",
        /// LSid 1, LSnm Red, LSid 2, LSnm Blue give version "7" and the items (1, Red, "") and (2,
        /// Blue, "").
        /// </summary>
        private void parseNameValue(List<VSPNameValue> values)
        {
            if (values == null || values.Count == 0 ) return;
            // Any other status stores an Error built from the first two values and stops there,
            // leaving VersionNumber and Items unset.
            if (values[0].Value != "0000")
            {
                this.Error = new Error(values[0].Value, values[1].Value);
                return;
            }
            // A success status with no further values leaves Items null.
            if(values.Count == 1)
            {
                return;
            }

            VersionNumber = values[1].Value;
            string id = string.Empty;
            string name = string.Empty;
            string applicationtoVSPclaim = string.Empty;
            string sName = string.Empty;

            sName = "Lsnm";

            // The fifth value decides where a record ends. If it is LSapp, each record runs id,
            // name, flag and closes on LSapp; otherwise it closes on the name. With five or fewer
            // values the name always closes the record.
            if (values.Count > 4)
            {
                sName = values[4].Name.Equals("LSapp") ? "LSapp" : "Lsnm";
            }
            
            Items = new List<DownloadItem>();
            
            foreach (VSPNameValue nv in values)
            {
                // These names match case-sensitively, while the record-ending check below ignores
                // case, so the "Lsnm" ending name still matches fields named LSnm.
                switch (nv.Name)
                {
                    case "LSid" :
                        id = nv.Value;
                        break;
                    case "LSnm" :
                        name = nv.Value;
                        break;
                    case "LSapp" :
                        applicationtoVSPclaim = nv.Value;
                        break;
                }

                // The status and version values pass through this check as well, but they add an
                // item only if their name equals the record-ending name.
                if (nv.Name.Equals(sName, StringComparison.OrdinalIgnoreCase))
                {
                    Items.Add(new DownloadItem(id,name,applicationtoVSPclaim));
                    id = string.Empty;
                    name = string.Empty;
                    applicationtoVSPclaim = string.Empty;
                }
               
            }
        }

    }
}
