using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace normeto.libs.Canadian_Claim_Integrations.Manitoba
{
    /// <summary>
    /// Writes one file with a batch per provider: file header, then for each provider a batch
    /// header, records and batch trailer, then the file trailer.
    /// </summary>
    public class MhsalBatch : normeto.libs.Canadian_Claim_Integrations.Ontario.OhipBatch
    {
        //This is for use with the MhsalTransaction objects...baseclass for ohiptransaction has a list of transactions already...
        public List<MHSALTransaction> TransactionsMHSAL;

        public MhsalBatch()//LEGACY: assume default submitter prefix
            : this("")
        { }

        public MhsalBatch(string submitterPrefix)//preferred
            : base()
        {
            TransIDs = new List<long>();
            TransactionsMHSAL = new List<MHSALTransaction>();
            CreateDate = System.DateTime.Now;
            Status = BatchStatus.Pending;

            if (submitterPrefix == "")
                SubmitterPrefix = submitterPrefixDefault;
            else
                SubmitterPrefix = submitterPrefix;

            //For some reason this returns very different types for the model vs the entity...so no longer using way.
            //Have to grab the type of the class we're working with or else it returns the 'model' type
            //http://support.microsoft.com/kb/303564
            Type type = typeof(MhsalBatch);
            // GetProperties includes inherited public properties, so OhipBatch strings get blanked
            // too. Only nulls are replaced; SubmitterPrefix, set above, keeps its value.
            System.Reflection.PropertyInfo[] properties = type.GetProperties();
            foreach (System.Reflection.PropertyInfo prop in properties)
            {
                if (prop.PropertyType == System.Type.GetType("System.String") && prop.GetValue(this, null) == null)
                {
                    prop.SetValue(this, "", null);
                }
            }
        }

        public string getBatchStringMHSAL(NORMETOAdmin admin)
        {
            MhsalBaseSegment settings = (MhsalBaseSegment)admin.getCanadaSettings(NORMETOAdmin.CadType.Mhsal);
            StringBuilder sb = new StringBuilder();
            MHSAL.Submission_File sf = new MHSAL.Submission_File();
            // The clinic name is cut to at most 39 characters. Shorter names pass unchanged.
            sf.FileHeader.UserSiteName = new string(admin.getComp().name.Take(39).ToArray());//dont have an option for selecting usersitename...will defaut for the same as clinic
            // FacilityNumber returns "00000" when unset, so header and trailer always carry a site
            // number.
            sf.FileTrailer.UserSiteNum = sf.FileHeader.UserSiteNum = settings.FacilityNumber;//cannot be missing...if not given we stuff a 0 in it
            // Cast throws InvalidCastException if any transaction is not an MHSALTransaction. Both
            // fields end up holding the same list.
            sf.transactions = TransactionsMHSAL = Transactions.Cast<MHSALTransaction>().ToList();
            sf.transactions.OrderBy(t => t.BaseSegmentMHSAL.ProviderULI);

            //batching criteria: the first batch should have rid of any languishing transactions so assume will always be possible to batch by prov
            var groupByProv = sf.transactions
                           .GroupBy(t => t.BaseSegmentMHSAL.ProviderULI)
                          .Select(grp => grp.ToList())
                          .ToList();

            // An empty transaction list throws here. GroupBy keeps groups in order of each
            // provider's first appearance and keeps input order within a group. So these are the
            // first claim of the first provider and the last claim of the last provider.
            sf.FileHeader.FirstClaimNum = groupByProv[0][0].ClaimNum;
            sf.FileTrailer.LastClaimNum = groupByProv.Last().Last().ClaimNum;
            sb.Append(sf.FileHeader.getRecordString());
            foreach (var pType in groupByProv)
            {
                sf.BatchHeader = new MHSAL.BatchHeader();
                sf.BatchTrailer = new MHSAL.BatchTrailer_Record();
                sf.BatchHeader.ProvNum = sf.BatchTrailer.ProvNum = pType[0].BaseSegmentMHSAL.ProviderULI;
                // ProviderEmpID names the employee; the batch is identified by ProviderULI. The
                // batch name comes from the first transaction's employee.
                Employee emp = admin.getEmployee(pType[0].BaseSegmentMHSAL.ProviderEmpID);
                sf.BatchHeader.ProvName = "DR. " + emp.first.ToUpper() + " " + emp.last.ToUpper();
                sb.Append(sf.BatchHeader.getRecordString());

                foreach (var t in pType)
                {
                    // setRecs runs before any of t.Records is read.
                    t.setRecs();
                    sb.Append(t.Records.Socialogical.getRecordString());
                    sb.Append(t.Records.Address.getRecordString());
                    // Each transaction writes exactly one social and one address record, so both
                    // counts rise unconditionally.
                    sf.BatchTrailer.NumOfSocialRecs++;
                    sf.BatchTrailer.NumOfAddrRecs++;

                    foreach (MHSAL.Remarks_Record r in t.Records.Remarks)
                    {
                        sb.Append(r.getRecordString());
                        sf.BatchTrailer.NumOfRemarkRecs++;
                    }

                    foreach (MHSAL.Service_Record s in t.Records.Services)
                    {
                        sb.Append(s.getRecordString());
                        sf.BatchTrailer.NumOfServRecs++;
                        // The fee total is summed from the same service records that were written,
                        // so the trailer matches the body.
                        sf.BatchTrailer.TotFeeSubmitted += s.FeeSubmitted;
                    }


                    if (t.BaseSegmentMHSAL.IsNonResident)
                    {
                        sb.Append(t.Records.NonResident.getRecordString());
                        sf.BatchTrailer.NumOfNonResRecs++;
                    }

                }
                sb.Append(sf.BatchTrailer.getRecordString());

                //update filetrailer data...these values are only neccessary / appear on the first filetrailer...(outer list)
                sf.FileTrailer.NumOfSocialRecs += sf.BatchTrailer.NumOfSocialRecs;
                sf.FileTrailer.NumOfAddrRecs += sf.BatchTrailer.NumOfAddrRecs;
                sf.FileTrailer.NumOfRemarkRecs += sf.BatchTrailer.NumOfRemarkRecs;
                sf.FileTrailer.NumOfServRecs += sf.BatchTrailer.NumOfServRecs;
                sf.FileTrailer.TotFeeSubmitted += sf.BatchTrailer.TotFeeSubmitted;
            }
            sb.Append(sf.FileTrailer.getRecordString());
            string batchString = sb.ToString();

            //mhsal has 1 batch per account
            return batchString;
        }
    }
}
