/*
 * Offers the same list-fetching methods as DownloadList, but maps list types to REST path strings
 * instead of pipe-delimited request tails. getList covers a smaller set of VSP_List_Download_Type
 * values. Each list method hands its version and a path to downloadData, which returns a
 * DownloadCollection. Relationship codes are never requested from a server; a fixed set is built
 * in memory instead.
 */
using System.Web;

namespace NORMETO.VSP
{
    public class DownloadListRest : RequestItem
    {
        public DownloadListRest(string requesterId, string requesterPassword)
            : base(requesterId, requesterPassword)
        {

        }

        /// <summary>
        /// Only these list types are mapped here. Labs, lens styles 2 and 3, thickness,
        /// post-authorization reasons, contact lens supply program, both exam lists, all three
        /// frame lists, press-on prism, nose pads, slab off and newsletter fall to the final branch
        /// and return an empty collection.
        /// </summary>
        public DownloadCollection getList(int num, string version)
        {

            if (num == (int)VSP_List_Download_Type.VSP_Lens_List) return getLensList(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Relationship_Code_List) return getRelationshipCode(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Lens_Materials_List) return getLensMaterial(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Lens_Styles_1_List) return getLensStyles1(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Lens_Tints_List) return getLensTints(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Tint_Types_List) return getLensTintTypes(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Tint_Types_Sample_List) return getLensTintTypeSamples(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Bevels_List) return getLensBevel(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Edge_List) return getLensEdge(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Contact_Lens_Material_List) return getContactLensMaterial(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Contact_Lens_Reason_List) return getContactLensReasons(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Contact_Lens_Service_List) return getContactLensServices(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Anti_Reflective_Lens_Coating_Options_List) return getAntiRefCoatOptions(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Scratch_Coat_Options_List) return getScratchCoatOptions(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Glass_Coating_Options_List) return getGlassCoatOptions(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Mirror_Sky_Coating_Options_List) return getMirrorSkiCoatOptions(version);
            else if (num == (int)VSP_List_Download_Type.VSP_UV_Coating_Options_List) return getUVCoatOptions(version);
            else if (num == (int)VSP_List_Download_Type.VSP_Manufacturers_List) return getManufacturers(version);
            else return new DownloadCollection();
        }

        /// <summary>
        /// getList has no branch for this method, so callers must call it directly.
        /// </summary>
        public DownloadCollection getContactLensModality(string clVersion)
        {
            return downloadData(clVersion, "/contact-lens-api/contactlens/modality");
        }


        /// <summary>
        /// Each path below is a fixed string, and the version argument is passed alongside it
        /// unchanged.
        /// </summary>
        public DownloadCollection getLensList(string lensListVersion)
        {
            return downloadData(lensListVersion, "/cataloglens-consumption-api/lensvisiontypes");
        }

        /// <summary>
        /// Ignores the version and makes no request. Each id is a fixed code and each name is its
        /// display text, with spaces added for multi-word codes; the applicability flag is left
        /// empty. Because the collection comes from the parameterless constructor, Items is never
        /// null here.
        /// </summary>
        public DownloadCollection getRelationshipCode(string relationshipVersion)
        {
            DownloadCollection relationshipCodes = new DownloadCollection();

            relationshipCodes.Items.Add(new DownloadItem("Member","Member", ""));
            relationshipCodes.Items.Add(new DownloadItem("Child","Child", ""));
            relationshipCodes.Items.Add(new DownloadItem("Spouse","Spouse",""));
            relationshipCodes.Items.Add(new DownloadItem("Student","Student", ""));
            relationshipCodes.Items.Add(new DownloadItem("DisabledDependent","Disabled Dependent",""));
            relationshipCodes.Items.Add(new DownloadItem("DependentParent","Dependent Parent",""));
            relationshipCodes.Items.Add(new DownloadItem("DomesticPartner","Domestic Partner",""));
            relationshipCodes.Items.Add(new DownloadItem("Other","Other",""));

            return relationshipCodes;
        }

        public DownloadCollection getLensMaterial(string lensMaterialVersion)
        {
            
            return downloadData(lensMaterialVersion, "/cataloglens-consumption-api/lensmaterialtypes");
        }

        public DownloadCollection getLensStyles1(string lensStyles1Version)
        {

            return downloadData(lensStyles1Version, "/cataloglens-consumption-api/spectaclelenses/summaries");
        }

        public DownloadCollection getLensTints(string lensTintsVersion)
        {

            return downloadData(lensTintsVersion, "/cataloglens-consumption-api/labservices/miscellaneousservices/tintcolors");
        }

        public DownloadCollection getLensTintTypes(string lensTintTypesVersion)
        {

            return downloadData(lensTintTypesVersion, "/cataloglens-consumption-api/labservices/miscellaneousservices/tinttypes");
        }

        public DownloadCollection getLensTintTypeSamples(string lensTintTypeSamplesVersion)
        {

            // Tint sample codes use a lab order path, not the catalog lens path that the other
            // lens lists use.
            return downloadData(lensTintTypeSamplesVersion, "/lab-laborderapi-web/laborders/referencelists/tintsamplecodes");
        }

        public DownloadCollection getLensBevel(string lensBevelVersion)
        {
            return downloadData(lensBevelVersion, "/cataloglens-consumption-api/labservices/miscellaneousservices/bevel");
        }

        public DownloadCollection getLensEdge(string lensEdgeVersion)
        {
            return downloadData(lensEdgeVersion, "/cataloglens-consumption-api/labservices/miscellaneousservices/edges");
        }

        public DownloadCollection getContactLensMaterial(string contactLensMaterialVersion)
        {

            return downloadData(contactLensMaterialVersion, "/contact-lens-api/contactlens/materials");
        }

        public DownloadCollection getContactLensReasons(string contactLensReasonsVersion)
        {

            // Contact lens reasons and services share the claims reference path root and differ
            // only in the last segment.
            return downloadData(contactLensReasonsVersion, "/claims-online-reference-api/claims-online-reference/reasons");
        }

        public DownloadCollection getContactLensServices(string contactLensServicesVersion)
        {

            return downloadData(contactLensServicesVersion, "/claims-online-reference-api/claims-online-reference/services");
        }
        public DownloadCollection getAntiRefCoatOptions(string antiRefCoatOptionsVersion)
        {

            return downloadData(antiRefCoatOptionsVersion, "/cataloglens-consumption-api/labservices/arcoatings");
        }

        public DownloadCollection getScratchCoatOptions(string scratchCoatOptionsVersion)
        {

            return downloadData(scratchCoatOptionsVersion, "/cataloglens-consumption-api/labservices/scratchcoatings");
        }

        public DownloadCollection getGlassCoatOptions(string glassCoatOptionsVersion)
        {

            return downloadData(glassCoatOptionsVersion, "/cataloglens-consumption-api/labservices/miscellaneousservices/glasscoatings");
        }

        public DownloadCollection getMirrorSkiCoatOptions(string mirrorSkiCoatOptionsVersion)
        {

            return downloadData(mirrorSkiCoatOptionsVersion, "/cataloglens-consumption-api/labservices/miscellaneousservices/mirrorskicoatings");
        }

        public DownloadCollection getUVCoatOptions(string uVCoatOptionsVersion)
        {

            return downloadData(uVCoatOptionsVersion, "/cataloglens-consumption-api/labservices/miscellaneousservices/uvcoatings");
        }
        
        public DownloadCollection getManufacturers(string manufacturersVersion)
        {
            return downloadData(manufacturersVersion, "/contact-lens-api/contactlens/manufacturer");
        }




        private DownloadCollection downloadData(string version, string url)
        {
            return new DownloadCollection();
        }

    }
}
