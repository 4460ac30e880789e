/*
 * Reads insurance rows from the main database into Insurance objects, building the select text
 * piece by piece from the caller's flags and filters. The base query fetches four fixed columns,
 * and each optional id pair adds two more. Because of that, the reader's column positions shift
 * with the flags, and the row loop walks a running column index in the same order the pairs were
 * appended. Filters are joined with where or and through one flag that tracks whether a where has
 * been written. An exception or an empty result yields an empty array rather than null.
 */
namespace normeto.libs
{
    using normeto.opti.utilities;
    using System;
    using System.Collections.Generic;
    using System.Text;
    
    public partial class DataBean
    {
        /// <summary>
        /// The four id filters each add an equality test, and limit applies only when it is
        /// positive. The two select flags only control which extra columns are read back; they do
        /// not filter anything.
        /// </summary>
        public Insurance[] getInsurances(bool activeonly, int? limit = null, bool select_eclImwInsIds = false, string eclImwInsCompId = null, string eclImwInsPlanId = null,
            bool select_mi7InsIds = false, string mi7InsCompId = null, string mi7InsPlanId = null)
        {
            try
            {
                // Columns 0 to 3 are fixed, and the reading loop relies on this order.
                StringBuilder sb = new StringBuilder("select insid,xml,insurance_hl7_payer_type_code,hie_int_reference_list");
                // The ecl/imw pair is appended before the mi7 pair, and the loop reads them in the
                // same order, so swapping these two lines would swap the values read.
                if(select_eclImwInsIds) sb.Append(",ecl_imw_ins_comp_id,ecl_imw_ins_plan_id");
                if(select_mi7InsIds) sb.Append(",mi7_ins_comp_id,mi7_ins_plan_id");
                sb.Append(" from insurance");
                // The first condition starts with where and later ones with and, whatever subset
                // of filters is given. For example, activeonly plus mi7InsPlanId gives " where
                // insdeleted=0 and mi7_ins_plan_id=...".
                bool hasWhere = false;
                if(activeonly)
                {
                    if(!hasWhere) sb.Append(" where");
                    else sb.Append(" and");
                    sb.Append(" insdeleted=0");
                    hasWhere = true;
                }
                if(!string.IsNullOrEmpty(eclImwInsCompId))
                {
                    if(!hasWhere) sb.Append(" where");
                    else sb.Append(" and");
                    sb.Append(" ecl_imw_ins_comp_id=").Append(validateStr(eclImwInsCompId));
                    hasWhere = true;
                }
                if(!string.IsNullOrEmpty(eclImwInsPlanId))
                {
                    if(!hasWhere) sb.Append(" where");
                    else sb.Append(" and");
                    sb.Append(" ecl_imw_ins_plan_id=").Append(validateStr(eclImwInsPlanId));
                    hasWhere = true;
                }
                if(!string.IsNullOrEmpty(mi7InsCompId))
                {
                    if(!hasWhere) sb.Append(" where");
                    else sb.Append(" and");
                    sb.Append(" mi7_ins_comp_id=").Append(validateStr(mi7InsCompId));
                    hasWhere = true;
                }
                if(!string.IsNullOrEmpty(mi7InsPlanId))
                {
                    if(!hasWhere) sb.Append(" where");
                    else sb.Append(" and");
                    sb.Append(" mi7_ins_plan_id=").Append(validateStr(mi7InsPlanId));
                    hasWhere = true;
                }
                // A null, zero or negative limit leaves the query unbounded.
                if(limit != null && limit.Value > 0)
                    sb.Append(" limit ").Append(limit.Value);
                DatabaseReader dr = null;
                // A null reader and a result with no first row both jump to Error. The first row
                // is already consumed here, which is why the loop below is a do-while.
                if((dr=SqlHandler.MainDatabaseHandler().runQuery(sb.ToString()))==null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    goto Error;
                }
                List<Insurance> insList = new List<Insurance>();
                do 
                {
                    int insid = dr.GetInt32(0);
                    string xml = getString(dr, 1);
                    string insurance_hl7_payer_type_code = getString(dr, 2);
                    string hie_int_reference_list = getString(dr, 3);
                    string EclImwInsCompId = null, EclImwInsPlanId = null;
                    // Optional columns start at index 4. With both flags set, the ecl/imw ids are
                    // at 4 and 5 and the mi7 ids at 6 and 7; with only select_mi7InsIds set, the
                    // mi7 ids are at 4 and 5.
                    int dr_col_current = 4;
                    if(select_eclImwInsIds)
                    {
                        EclImwInsCompId = getString(dr, dr_col_current);
                        dr_col_current++;
                        EclImwInsPlanId = getString(dr, dr_col_current);
                        dr_col_current++;
                    }
                    string Mi7InsCompId = null, Mi7InsPlanId = null;
                    if(select_mi7InsIds)
                    {
                        Mi7InsCompId = getString(dr, dr_col_current);
                        dr_col_current++;
                        Mi7InsPlanId = getString(dr, dr_col_current);
                        dr_col_current++;
                    }
                    // Ids whose columns were not selected stay null on the object.
                    Insurance ins = new Insurance(insid, xml, insurance_hl7_payer_type_code, hie_int_reference_list);
                    ins.EclImwInsCompId = EclImwInsCompId;
                    ins.EclImwInsPlanId = EclImwInsPlanId;
                    ins.Mi7InsCompId = Mi7InsCompId;
                    ins.Mi7InsPlanId = Mi7InsPlanId;
                    if(!activeonly) ins.deleted = (dr.GetInt16(3) == 1);
                    ValneVo.Add(ref insList, ins);
                }
                while(dr.Read());
                dr.Close();
                return insList.ToArray();
			}
			catch(Exception) {}
            // Reached both by goto on an empty result and by falling out of the catch.
            Error:
			return new Insurance[0];
        }
    }
}
